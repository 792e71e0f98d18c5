/*
 * Keeps one persistent GameManager across scene loads and exposes the menu and button actions:
 * loading levels, restarting, returning to the menu and quitting. It also shows the win and loss
 * panels, which the player, mines and end zone reach through the static instance. Because the
 * object survives loads, its UI references are reused in every scene, and each load call hides or
 * shows the panels itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    private bool isRandomSpawning = true;
    [SerializeField] private AudioClip[] buttonClips;
    [SerializeField] private AudioSource buttonSource;
    [SerializeField] private AudioClip introClip;
    [SerializeField] private GameObject victoryUI;
    [SerializeField] private GameObject gameOverUI;
    [SerializeField] private GameObject startUI;
   [SerializeField] private GameObject randomSpawners;


    private void Awake()
    {
        // The first manager claims the instance and persists; any later copy, such as the one in a
        // reloaded scene, destroys itself.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            SceneManager.sceneLoaded += OnSceneLoaded;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }


    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        Debug.Log(scene);
    }

    public void Restart()
    {
        // The current scene is reloaded by its build index, and the persistent panels are hidden
        // by hand since the reload does not reset them.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex,LoadSceneMode.Single);
        gameOverUI.SetActive(false);
        victoryUI.SetActive(false);
    }
    public void LoadLevel1()
    {
        // The coroutine is started by name, so the method name must match exactly.
        StartCoroutine("LoadLevel1After");
    }

    public void LoadLevel2()
    {
        StartCoroutine("LoadLevel2After");
    }

    public void BackToMenu()
    {
        SceneManager.LoadScene(0);
        startUI.SetActive(true);
    }

    public IEnumerator LoadLevel1After()
    {
        yield return new WaitForSeconds(0.1f);
        buttonSource.PlayOneShot(introClip);
        // Stepping 0 to 255 by 1.5 gives 171 physics-step waits while the intro clip plays, before
        // level 1 loads.
        for (float i = 0; i < 256; i += 1.5f)
        {
            yield return new WaitForFixedUpdate();   
        }

        SceneManager.LoadScene(1);
        gameOverUI.SetActive(false);
        victoryUI.SetActive(false);
        startUI.SetActive(false);
    }

    public IEnumerator LoadLevel2After()
    {
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(2);
        gameOverUI.SetActive(false);
        victoryUI.SetActive(false);
        startUI.SetActive(false);
    }

    public void ExitGame()
    {
        Application.Quit();
    }


    public void PlayButtonSound()
    {
        int index = Random.Range(0, buttonClips.Length); 
        buttonSource.PlayOneShot(buttonClips[index]);
    }

    public void SetRandomSpawning()
    {
        // Spawning starts enabled, so the first call switches the spawners off and the next one
        // switches them back on.
        isRandomSpawning = !isRandomSpawning;
        randomSpawners.SetActive(isRandomSpawning);
    }
    public void GameOver()
    {
        gameOverUI.SetActive(true);
        // Each panel needs an Animator with a "moveUI" bool.
        gameOverUI.GetComponent<Animator>().SetBool("moveUI", true);
    }

    public void GameWin()
    {
        victoryUI.SetActive(true);
        victoryUI.GetComponent<Animator>().SetBool("moveUI",true);
    }
}
