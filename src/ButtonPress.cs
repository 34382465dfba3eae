/*
 * Runs the in-game pause, quit-confirm and end-of-mission panels from UI button callbacks and the
 * Escape key. Opening a panel mutes audio, may show an interstitial ad, plays the panel tweens
 * forward and hides gameplay controls. resume and No reverse the tweens and re-enable the Pause
 * button. pausePanel serves all three end states by swapping its sprite name.
 */
using UnityEngine;
using System.Collections;

public class ButtonPress : MonoBehaviour {
    public bool IsButtonPressed;
    public GameObject pausePanel;
    public GameObject subpausepanel;
    /// <summary>
    /// Indexed 0 to 3 by the panel methods, so it needs at least four entries; each panel state
    /// enables a different subset.
    /// </summary>
    public UISprite[] pauseRestartResume;
    public GameObject joystick;
    public GameObject[] mapSystem;
    public GameObject playerHealth;
    /// <summary>
    /// Set only by pause and cleared only by resume; while it is true, Escape no longer opens the
    /// quit panel.
    /// </summary>
    private bool isPaused;

    void Awake()
    {
        HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        HZInterstitialAd.fetch("default");

        isPaused = false;
        // The quit panel starts invisible; Update raises its alpha back to 1 when Escape is
        // pressed.
        GameObject.Find("QuitPanel").GetComponent<UISprite>().alpha = 0;
        IsButtonPressed = false;
    }

    void Update()
    {
        // GetKey is true on every frame the key is held, so this setup repeats each frame until
        // the key is released.
        if (Input.GetKey(KeyCode.Escape) && isPaused == false)
        {
            Time.timeScale = 0;
            GameObject.Find("QuitPanel").GetComponent<UISprite>().alpha = 1;
            GameObject.Find("QuitPanel").GetComponent<TweenScale>().PlayForward();
            GameObject.Find("Pause").GetComponent<UIButton>().isEnabled = false;
        }
    }

    public void ButtonPressed()
    {
        IsButtonPressed = true;
    }

    public void ButtonReleased()
    {
        IsButtonPressed = false;
    }

    private IEnumerator ReleaseButton()
    {
        yield return new WaitForSeconds(1);
        IsButtonPressed = false;
    }

    public void restart()
    {
        // Time.timeScale is global and is not reset by a scene load, so it is restored first or
        // the reloaded level would start frozen.
        Time.timeScale = 1;
        // Scene index 0 is also where mainMenu goes, so a restart there sets a static flag on
        // AnimatonCamera before reloading.
        if(Application.loadedLevel == 0)
        {
            AnimatonCamera.restartButtonIsPressed = true;
        }
        Application.LoadLevel(Application.loadedLevel);
    }

    public void NextLevel()
    {
        pausePanel.GetComponent<TweenScale>().PlayReverse();
        pausePanel.GetComponent<TweenPosition>().PlayReverse();
        subpausepanel.GetComponent<TweenScale>().PlayReverse();
        GameObject.Find("LoadingLabel").GetComponent<TweenPosition>().delay = 0;
        GameObject.Find("LoadingLabel").GetComponent<TweenPosition>().PlayForward();
        StartCoroutine(nextLevel());
    }

    private IEnumerator nextLevel()
    {
        // WaitForSeconds counts scaled time, so this delay only runs out while Time.timeScale is
        // above zero. The next scene is the current build index plus one, for example 1 to 2.
        yield return new WaitForSeconds(1);
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public void pause()
    {
        // Mutes every AudioSource active at this moment; resume unmutes them through SoundOn.
        SoundMute();
        if (HZInterstitialAd.isAvailable("default")) {
          HZInterstitialAd.show("default");
        }

        isPaused = true;
        Time.timeScale = 0;
        pausePanel.GetComponent<UISprite>().spriteName = "game paused panel";
        pausePanel.GetComponent<TweenScale>().PlayForward();
        pausePanel.GetComponent<TweenPosition>().PlayForward();
        subpausepanel.GetComponent<TweenScale>().PlayForward();
        pauseRestartResume[0].enabled = true;
        pauseRestartResume[1].enabled = true;
        pauseRestartResume[2].enabled = false;
        pauseRestartResume[3].enabled = true;
        GameObject.Find("Pause").GetComponent<UIButton>().isEnabled = false;
    }

    public void missionComplete()
    {
        SoundMute();
        if (HZInterstitialAd.isAvailable("default")) {
          HZInterstitialAd.show("default");
        }

        // Unlike pause, this leaves Time.timeScale unchanged, so the scene keeps running behind
        // the panel.
        playerHealth.SetActive(false);
        pausePanel.GetComponent<UISprite>().spriteName = "MISSSION COMPLETED";
        pausePanel.GetComponent<TweenScale>().PlayForward();
        pausePanel.GetComponent<TweenPosition>().PlayForward();
        subpausepanel.GetComponent<TweenScale>().PlayForward();
        pauseRestartResume[0].enabled = false;
        pauseRestartResume[1].enabled = true;
        // On scene 2 the index-2 sprite is shown but its UIButton is disabled, so it cannot be
        // clicked; on other scenes it is shown and left as it is.
        if(Application.loadedLevel != 2)
        {
            pauseRestartResume[2].enabled = true;
        }
        else
        {
            pauseRestartResume[2].enabled = true;
            pauseRestartResume[2].gameObject.GetComponent<UIButton>().isEnabled = false;
        }
        pauseRestartResume[3].enabled = true;
        GameObject.Find("Pause").GetComponent<UISprite>().enabled = false;
        // Find returns null when no active Fire object exists, so scenes without one skip this
        // step.
        if(GameObject.Find("Fire"))
        {
            GameObject.Find("Fire").GetComponent<UISprite>().enabled = false;
        }
        for (int i = 0; i < mapSystem.Length; i++)
        {
            mapSystem[i].SetActive(false);
        }
    }

    public void missionFailed()
    {
        if (HZInterstitialAd.isAvailable("default")) {
          HZInterstitialAd.show("default");
        }

        playerHealth.SetActive(false);
        joystick.SetActive(false);
        SoundMute();
        pausePanel.GetComponent<UISprite>().spriteName = "mission failed";
        pausePanel.GetComponent<TweenScale>().PlayForward();
        pausePanel.GetComponent<TweenPosition>().PlayForward();
        subpausepanel.GetComponent<TweenScale>().PlayForward();
        pauseRestartResume[0].enabled = false;
        pauseRestartResume[1].enabled = true;
        pauseRestartResume[2].enabled = true;
        pauseRestartResume[2].gameObject.GetComponent<UIButton>().isEnabled = false;
        pauseRestartResume[3].enabled = true;
        GameObject.Find("Pause").GetComponent<UISprite>().enabled = false;
        if (GameObject.Find("Fire"))
        {
            GameObject.Find("Fire").GetComponent<UISprite>().enabled = false;
        }
        for (int i = 0; i < mapSystem.Length; i++)
        {
            mapSystem[i].SetActive(false);
        }
    }

    public void resume()
    {
        SoundOn();
        isPaused = false;
        Time.timeScale = 1;
        pausePanel.GetComponent<TweenScale>().PlayReverse();
        pausePanel.GetComponent<TweenPosition>().PlayReverse();
        subpausepanel.GetComponent<TweenScale>().PlayReverse();
        GameObject.Find("Pause").GetComponent<UIButton>().isEnabled = true;
    }

    public void mainMenu()
    {
        Time.timeScale = 1;
        AnimatonCamera.mainMenuButtonIsPressed = true;
        Application.LoadLevel(0);
    }

    public void More()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Studio&hl=en");
    }

    public void Guide()
    {
        Application.LoadLevel(0);
    }

    public void Yes()
    {
        Application.Quit();
    }

    public void No()
    {
        // Undoes the Escape handler: time resumes and the quit panel's scale tween plays backward,
        // but its alpha stays at 1.
        Time.timeScale = 1;
        GameObject.Find("QuitPanel").GetComponent<TweenScale>().PlayReverse();
        GameObject.Find("Pause").GetComponent<UIButton>().isEnabled = true;
    }


    public void SoundMute()
    {
        // FindObjectsOfType returns only active objects, so sources created or activated later
        // keep their own mute state.
        var audioSources = GameObject.FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audioSources.Length; i++)
        {
            audioSources[i].mute = true;
        }
    }

    public void SoundOn()
    {
        var audioSources = GameObject.FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audioSources.Length; i++)
        {
            audioSources[i].mute = false;
        }
    }

    public void Levelspanel()
    {
    }
}
