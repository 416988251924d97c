/*
 * Stores the scene name in GameData and loads Empty, which opens that scene; an empty name is
 * taken from WhoCallMe's who field.
 */
using UnityEngine;

public class CthulhuSceneManager : MonoBehaviour 
{
    public void LoadScene(string sceneName)
    {
        if (sceneName == string.Empty)
        {
            sceneName = GetComponent<WhoCallMe>().who;
        }
        GameData.instance.loadScene = sceneName;
        Application.LoadLevel("Empty");
    }
}
