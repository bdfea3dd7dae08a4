/*
 * Moves the game from intro to main menu to race selection, then through combat scenes drawn at
 * random without repeats. One instance persists across scene loads and keeps a working pool of
 * combat scene names. Each draw removes its scene from the pool, and an empty pool sends play back
 * to the main menu and refills it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using Random = UnityEngine.Random;

public class SceneManagement : MonoBehaviour
{
    private static SceneManagement instance  ;

    private void Awake() // referencable singleton
    {
        // A copy arriving with a later scene destroys itself before touching the pool, so the pool
        // is filled only once.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject); // so it doesn't get deleted on scene change
        changeableCombatScenesList.AddRange(namesOf3CombatScenesList);
    }


    /// <summary>
    /// SwitchScenesNext picks the next scene from this string alone, so every load below also
    /// updates it.
    /// </summary>
    public string currentSceneName = "1.IntroScene";
    public List<string> namesOf3CombatScenesList = new();
    [SerializeField] private List<string> changeableCombatScenesList = new();


    public void SwitchScenesNext() //As used in buttons and/or actions in scenes with playable enemies
    {
        if (currentSceneName == "1.IntroScene")
        {
            SceneManager.LoadScene("2.MainMenuScene");
            Debug.Log(SceneManager.GetActiveScene());
            currentSceneName = "2.MainMenuScene";
        }
        else if (currentSceneName == "2.MainMenuScene")
        {
            SceneManager.LoadScene("3.RaceSelectionScene");
            Debug.Log(SceneManager.GetActiveScene());
            currentSceneName = "3.RaceSelectionScene";
        }
        else if (currentSceneName == "3.RaceSelectionScene")
        {
            LoadRandomCombatScene();
            Debug.Log(SceneManager.GetActiveScene());
        }
        else if (currentSceneName == "4.80sScene" ||
                 currentSceneName == "5.MedievalScene" ||
                 currentSceneName == "6.ScienceFictionScene")
        {
            LoadRandomCombatScene();
            Debug.Log(SceneManager.GetActiveScene());
        }
    }

    public void SwitchScenesBack()
    {
        // Only the intro has a back step, and it leads to the main menu; other scenes ignore this
        // call.
        if (currentSceneName == "1.IntroScene")
        {
            SceneManager.LoadScene("2.MainMenuScene");
            currentSceneName = "2.MainMenuScene";
        }
    }

    public void LoadRandomCombatScene()
    {
        if (changeableCombatScenesList.Count > 0)
        {
            // The int overload excludes the upper bound, so with 3 names left the index is 0, 1 or
            // 2.
            int whichSceneToLoad = Random.Range(0, changeableCombatScenesList.Count);
            SceneManager.LoadScene(changeableCombatScenesList[whichSceneToLoad]);
            currentSceneName = changeableCombatScenesList[whichSceneToLoad];
            // Dropping the played name stops repeats, so 3 combat scenes give 3 fights before the
            // next call reaches the else branch.
            changeableCombatScenesList.Remove(changeableCombatScenesList[whichSceneToLoad]);
        }
        else
        {
            Debug.Log("We fought through all Scenes");
            SceneManager.LoadScene("2.MainMenuScene");
            Debug.Log(SceneManager.GetActiveScene());
            currentSceneName = "2.MainMenuScene";
            changeableCombatScenesList.AddRange(namesOf3CombatScenesList);
        }
    }
}
