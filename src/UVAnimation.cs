/*
 * Plays a sprite sheet of _uvTieX by _uvTieY frames once on this mesh's material, at _fps frames
 * per second. It shifts the texture offset and scale each frame, and the last frame stays shown.
 */
using UnityEngine;

public class UVAnimation : MonoBehaviour
{
	
	public int _uvTieX = 1;
	public int _uvTieY = 1;
	
	public int _fps = 10;
	
	private Vector2 _size;
	private Renderer _myRenderer;
	private int index;
	
	private int _lastIndex = -1;
	private float _startTime;
	
	void Start ()
	{
		_size = new Vector2 (1.0f / _uvTieX, 1.0f / _uvTieY);
		_startTime = Time.timeSinceLevelLoad;
		
		_myRenderer = GetComponent<MeshRenderer>();
		
		if (_myRenderer == null) {
			enabled = false;
		}
	}
	
	void Update ()
	{
		// Calculate index
		if ((int)((Time.timeSinceLevelLoad - _startTime) * _fps) / (_uvTieX * _uvTieY) > 0) {
			return;
		}
		int index = (int)((Time.timeSinceLevelLoad - _startTime) * _fps) % (_uvTieX * _uvTieY);
		if (index != _lastIndex) {
			int uIndex = index % _uvTieX;
			int vIndex = index / _uvTieX;
			Vector2 offset = new Vector2 (uIndex * _size.x, 1- _size.y - vIndex * _size.y);
			
			_myRenderer.material.SetTextureOffset ("_MainTex", offset);
			_myRenderer.material.SetTextureScale ("_MainTex", _size);
			_lastIndex = index;
		}
	}
}
