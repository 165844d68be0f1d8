using UnityEngine;

public class Game : MonoBehaviour {
    
    public Game(){
        
    }

    public void Awake(){
        LoadLevel.loadLevelAdd(LoadLevel.SceneName.Game_HUD.ToString());
    }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
