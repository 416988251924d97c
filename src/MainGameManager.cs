/*
 * Scene manager that caches GameData.instance and its pet in Awake, so GameData must already
 * exist, and clears the ads manager's mini-game flag on Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainGameManager : MonoBehaviour 
{
    [HideInInspector]
    public GameData gameData;
    [HideInInspector]
    public Pet pet;    

    public bool isInitialize;
    
    void Awake()
    {
        gameData = GameData.instance;
        pet = gameData.pet;        
    }

    void Start()
    {
        AdsManager.instance.inMiniGame = false;
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
