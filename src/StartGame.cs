/*
 * After a 0.2 s delay, and only when no GameManager exists, initializes DataManager and
 * instantiates the GameManager prefab.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {

	void Start () {
        Invoke("OnWaitGame", 0.2f);
	}
    void OnWaitGame()
    {

        //init GameManager
        if (GameManager.Instance == null)
        {
            DataManager.OnInitData();
            GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/GameManager"));
        }

    }

}
