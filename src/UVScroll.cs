/*
 * Scrolls the texture of the material at index on this renderer. Each frame it adds xspeed and
 * yspeed, scaled by the frame's time, to the texture offset.
 */
using UnityEngine;

public class UVScroll : MonoBehaviour
{
	public int index = 1;
	public float xspeed;
	public float yspeed;
	private Vector2 v2;
	private Renderer renderer;
	
	private void Start ()
	{
		this.v2 = Vector2.zero;
		this.renderer = this.transform.GetComponent<Renderer> ();
	}	
	
	private void Update ()
	{
		this.v2.x += Time.deltaTime * this.xspeed;
		this.v2.y += Time.deltaTime * this.yspeed;
		this.renderer.materials [index].mainTextureOffset = this.v2;
	}
}
