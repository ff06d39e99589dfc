/*
 * Scene singleton that switches between the main, pause, game-over and loading panels and fills
 * the score, money and high-score texts. Score shows LevelDataHolder's kill count, while money and
 * high score come from GlobalData. Pausing stops time, and leaving the scene restores it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using EvraTix.CoverShooter;
using EvraTix.Common;
using EvraTix.Common.Singleton;

public class GameInterfaceManager : Singleton<GameInterfaceManager>
{
    public Text[] scoreTexts, moneyTexts;
    public Text highScore;
    public GameObject mainPanel, gameoverPanel, pausePanel, loadingPanel;
    /// <summary>
    /// Start shows only the main panel, so all four panel fields must be assigned.
    /// </summary>
    void Start()
    {
        gameoverPanel.SetActive(false);
        pausePanel.SetActive(false);
        loadingPanel.SetActive(false);
        mainPanel.SetActive(true);
        UpdateMoneyTexts();
        UpdateScoreTexts();
    }

    public void OnGameOver()
    {
        mainPanel.SetActive(false);
        pausePanel.SetActive(false);
        gameoverPanel.SetActive(true);
        UpdateScoreTexts();
        UpdateHighscoreText();
    }

    public void RestartButton()
    {
        loadingPanel.SetActive(true);
        SceneLoadingManager.Instance.LoadCurrentScene(true);
    }

    public void MainMenuButton()
    {
        loadingPanel.SetActive(true);
        SceneLoadingManager.Instance.LoadMainMenuScene(true);
    }
    public void PauseButton()
    {
        pausePanel.SetActive(true);
        // A time scale of 0 freezes time-based updates until UnPauseButton or OnDestroy sets it
        // back to 1.
        Time.timeScale = 0;
    }
    public void UnPauseButton()
    {
        pausePanel.SetActive(false);
        Time.timeScale = 1;
    }

    public void UpdateMoneyTexts()
    {
        foreach(Text t in moneyTexts)
        {
            t.text = GlobalData.Instance.PlayerMoney.ToString();
        }
    }

    public void UpdateScoreTexts()
    {
        foreach(Text t in scoreTexts)
        {
            t.text = Singleton<LevelDataHolder>.Instance.enemiesDead.ToString();
        }
    }

    public void UpdateHighscoreText()
    {
        highScore.text = GlobalData.Instance.HighScore.ToString();
    }

    void OnDestroy()
    {
        // Resets time when this object is destroyed, so a scene left while paused does not keep
        // time frozen.
        Time.timeScale = 1;
    }
}
