/*
 * Runs one play session in a room. Awake prepares the room and spawns the player, binds the UI
 * found by name and wires the buttons, and Update then drives a MAIN, PAUSED and END state
 * machine. Physics objects report falls through ObjHitFloor, which counts hits or, in mode 1,
 * banks points into a combo that UpdateComboTimer pays out after half a second without a hit.
 * Three things lead to PreEndGame, a slow-motion pause before EndGame shows results, saves records
 * and unlocks rooms: the goal checked by CheckGoal, a countdown reaching zero, or a time trial
 * finishing. Session state is shared through LevelManager statics.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RoomManager : MonoBehaviour
{
  public GameObject player;
  private int score;
  private float scoreMultiplier;
  /// <summary>
  /// Base of the combo multiplier. scoreMultiplier starts here and the shown multiplier is
  /// floor(scoreMultiplier / 9), so a combo reaches x2 after 9 hits and x3 after 18.
  /// </summary>
  private int multiplierIncrement = 9;
  /// <summary>
  /// Counts down in timed modes and up in time trials; in a time trial it is also the value saved
  /// as the best time.
  /// </summary>
  private float gameTimer;
  /// <summary>
  /// Seconds left before the running combo is paid out; every mode 1 hit sets it back to 0.5.
  /// </summary>
  private float comboTimer;
  /// <summary>
  /// True while UpdateComboTimer runs, so later hits extend that combo instead of starting a second
  /// coroutine.
  /// </summary>
  private bool inCombo;
  private int lastScore;
  /// <summary>
  /// Points from hits in the current combo, not yet multiplied or added to score.
  /// </summary>
  private int tempScore;
  private string tempObjList = string.Empty;
  private GameObject[] objects;
  /// <summary>
  /// Falls counted for the HUD: every fall in modes 0 and 1, only matching falls in mode 2.
  /// </summary>
  private int objectsHit;
  private UnityScript.Lang.Array objectsList = new UnityScript.Lang.Array();
  private float completePercent;
  public UIAtlas tickerAtlas;
  public UISprite tickerSprite;
  private GameObject HUDPanel;
  private GameObject pausePanel;
  private GameObject pauseButtons;
  private GameObject optionsPanel;
  private GameObject endGamePanel;
  private UILabel timerLabel;
  private UILabel scoreLabel;
  private UIGrid tickerGrid;
  private UILabel tickerLabel;
  /// <summary>
  /// Ticker messages. Entry i pairs with tickerTimerList[i], which holds its remaining seconds, so
  /// both lists are always added to and removed from together.
  /// </summary>
  private List<string> tickerList = new List<string>();
  private List<float> tickerTimerList = new List<float>();
  private UILabel comboLabel;
  private UIProgressBar progressBar;
  private UILabel endGameLabel;
  private UILabel tallyLabel;
  private UILabel highScoreLabel;
  private GameObject winSprite;
  private string timerDisplay;
  private GameObject preEndGame;
  public GameStates currGameState = GameStates.INFO;
  private bool invertBool;
  private int sensitivity;
  private int FOV;
  /// <summary>
  /// Initialised from ControlManager statics when the component is created, then refreshed in Awake
  /// and in every Update. Controller 0 is the only one for which the cursor is locked and unlocked.
  /// </summary>
  private int currController = ControlManager.currController;
  private string ctrlStart = ControlManager.controlList[ControlManager.currController].start;
  private bool analogPressed;
  private string ctrlVert = ControlManager.controlList[ControlManager.currController].vert;
  public AudioClip winSound;
  public string forceSpawn = "Spawn1";
  [HideInInspector]
  public bool gameOver;
  /// <summary>
  /// Latched when the goal is first met so the win sound and sprite fire once; PreEndGame sets it
  /// again from CheckGoal.
  /// </summary>
  [HideInInspector]
  public bool gameWon;
  [HideInInspector]
  public bool paused;
  public House thisHouse;
  public UICamera menuCamera;

  public virtual void Awake()
  {
    // A scene started without the main menu has no session in LevelManager. It is filled here with
    // this scene's house, its room named Litterbox, that room's game mode and the configured
    // spawn.
    if (!LevelManager.mainMenuLaunched)
    {
      LevelManager.house0 = thisHouse;
      LevelManager.currHouse = LevelManager.house0;
      LevelManager.currRoom = LevelManager.currHouse.rooms[System.Array.IndexOf<string>(LevelManager.currHouse.roomNames, "Litterbox")];
      LevelManager.currGameMode = LevelManager.currRoom.gameMode;
      this.gameTimer = !LevelManager.currGameMode.timeTrial ? LevelManager.currGameMode.gameTimer : 0.0f;
      LevelManager.currRoom.spawnName = this.forceSpawn;
      Time.timeScale = 1f;
      this.currGameState = GameStates.MAIN;
      Screen.lockCursor = true;
      Screen.showCursor = false;
    }
    // Reset here too because a restart reloads the scene from pause, while timeScale is still 0.
    Time.timeScale = 1f;
    this.currGameState = GameStates.MAIN;
    ControlManager.checkController();
    this.currController = ControlManager.currController;
    this.ctrlStart = ControlManager.controlList[this.currController].start;
    this.ctrlVert = ControlManager.controlList[this.currController].vert;
    if (this.currController == 0)
    {
      Screen.lockCursor = true;
      Screen.showCursor = false;
    }
    // Reading with defaults and writing the values straight back leaves all three keys stored,
    // even on a first run.
    this.invertBool = PlayerPrefs.GetInt("InvertY", 0) != 0;
    this.sensitivity = PlayerPrefs.GetInt("Sensitivity", 1);
    this.FOV = PlayerPrefs.GetInt("FOV", 60);
    PlayerPrefs.SetInt("InvertY", !this.invertBool ? 0 : 1);
    PlayerPrefs.SetInt("Sensitivity", this.sensitivity);
    PlayerPrefs.SetInt("FOV", this.FOV);
    // Deactivates each room of the house that the current room's activeRooms does not list; names
    // with no active scene object are skipped.
    for (int index = 0; index < LevelManager.currHouse.roomNames.Length; ++index)
    {
      string roomName = LevelManager.currHouse.roomNames[index];
      if (System.Array.IndexOf<string>(LevelManager.currRoom.activeRooms, roomName) == -1 && GameObject.Find(roomName) != null)
        GameObject.Find(roomName).SetActive(false);
    }
    // A kinematic rigidbody is not moved by physics, so a door whose doorsLocked entry is true
    // cannot swing. doorsLocked and doorNames need at least doorCount entries.
    for (int index = 0; index < LevelManager.currHouse.doorCount; ++index)
      GameObject.Find("Doors/" + LevelManager.currHouse.doorNames[index] + "/DoorHinged").GetComponent<Rigidbody>().isKinematic = LevelManager.currRoom.doorsLocked[index];
    this.objects = GameObject.FindGameObjectsWithTag("PhysObj");
    // The player is spawned at the object named by the room's spawnName, which must be in the
    // scene.
    LevelManager.spawnObj = GameObject.Find(LevelManager.currRoom.spawnName);
    UnityEngine.Object.Instantiate(this.player, LevelManager.spawnObj.transform.position, LevelManager.spawnObj.transform.rotation);
    // GameObject.Find only returns active objects, so every UI lookup here must come before the
    // Hide calls and SetActive(false) calls that follow.
    this.HUDPanel = GameObject.Find("MainHUD");
    this.pausePanel = GameObject.Find("PauseMenu");
    this.pauseButtons = GameObject.Find("PauseButtons");
    this.optionsPanel = GameObject.Find("OptionsPanel");
    this.endGamePanel = GameObject.Find("EndGameScreen");
    this.timerLabel = GameObject.Find("TimerLabel").GetComponent(typeof (UILabel)) as UILabel;
    this.timerLabel.text = this.timerDisplay;
    this.scoreLabel = GameObject.Find("ScoreLabel").GetComponent(typeof (UILabel)) as UILabel;
    this.progressBar = GameObject.Find("ProgressBar").GetComponent(typeof (UIProgressBar)) as UIProgressBar;
    this.progressBar.value = 0.0f;
    this.tickerLabel = GameObject.Find("TickerLabel").GetComponent(typeof (UILabel)) as UILabel;
    this.comboLabel = GameObject.Find("ComboLabel").GetComponent(typeof (UILabel)) as UILabel;
    this.endGameLabel = GameObject.Find("EndGameLabel").GetComponent(typeof (UILabel)) as UILabel;
    this.tallyLabel = GameObject.Find("TallyLabel").GetComponent(typeof (UILabel)) as UILabel;
    this.highScoreLabel = GameObject.Find("HighScoreLabel").GetComponent(typeof (UILabel)) as UILabel;
    this.winSprite = GameObject.Find("WinSprites");
    this.winSprite.SetActive(false);
    this.menuCamera = GameObject.Find("HUD Camera").GetComponent(typeof (UICamera)) as UICamera;
    this.preEndGame = GameObject.Find("PreEndGame");
    this.preEndGame.SetActive(false);
    UIEventListener.Get(GameObject.Find("ResumeButton")).onClick = delegate { this.ResumeClicked(); };
    UIEventListener.Get(GameObject.Find("RestartButton")).onClick = delegate { this.RestartClicked(); };
    UIEventListener.Get(GameObject.Find("OptionsButton")).onClick = delegate { this.OptionsClicked(); };
    UIEventListener.Get(GameObject.Find("QuitButton")).onClick = delegate { this.QuitClicked(); };
    UIEventListener.Get(GameObject.Find("ContinueButton")).onClick = delegate { this.ContinueClicked(); };
    UIEventListener.Get(GameObject.Find("ReplayButton")).onClick = delegate { this.ReplayClicked(); };
    // Save and Back both leave the options panel and return to the pause buttons.
    UIEventListener.Get(GameObject.Find("SaveButton")).onClick = delegate { this.OptionsBackClicked(); };
    UIEventListener.Get(GameObject.Find("BackButton")).onClick = delegate { this.OptionsBackClicked(); };
    UIEventListener.Get(GameObject.Find("KickstarterButton")).onClick = delegate { this.KickstarterClicked(); };
    this.ShowHUD();
    this.HidePause();
    this.HideEndGame();
    // Untimed modes hide the whole timer UI. Timed modes show the start value, e.g. 90 seconds as
    // "Time: 01:30.00", or 0 for a time trial that counts up.
    if (LevelManager.currGameMode.timed)
    {
      this.gameTimer = !LevelManager.currGameMode.timeTrial ? LevelManager.currGameMode.gameTimer : 0.0f;
      this.timerDisplay = "Time: " + this.GetTimeString(this.gameTimer);
    }
    else
      GameObject.Find("TimerUI").SetActive(false);
    // The multiplier counter starts at the base, so a fresh combo pays x1.
    this.scoreMultiplier = this.multiplierIncrement;
    // Mode 0 has no target, so its progress bar is hidden and the label shows a plain count. Mode
    // 1 shows score over targetScore, and mode 2 shows hits over targetNum.
    switch (LevelManager.currGameMode.mode)
    {
      case 0:
        GameObject.Find("ProgressBar").SetActive(false);
        this.scoreLabel.fontSize = 32;
        this.scoreLabel.text = "0";
        break;
      case 1:
        this.scoreLabel.text = "0\n/" + LevelManager.currGameMode.targetScore;
        break;
      case 2:
        this.scoreLabel.text = "0/" + LevelManager.currGameMode.targetNum;
        break;
    }
  }

  public virtual void Update()
  {
    // The controller is re-checked every frame. A device switch mid-game then updates the start
    // and vertical input names, cursor handling and the menu camera's axes.
    ControlManager.checkController();
    this.SetAxesAndKeys();
    this.currController = ControlManager.currController;
    this.ctrlStart = ControlManager.controlList[this.currController].start;
    this.ctrlVert = ControlManager.controlList[this.currController].vert;
    switch (this.currGameState)
    {
      case GameStates.MAIN:
        if ((Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1)) && this.currController == 0)
        {
          Screen.showCursor = false;
          Screen.lockCursor = true;
        }
        // Pausing sets timeScale to 0. This also stops the combo and ticker countdowns, because
        // both use scaled deltaTime.
        if (Input.GetButtonDown(this.ctrlStart))
        {
          if (this.currController == 0)
          {
            Screen.showCursor = true;
            Screen.lockCursor = false;
          }
          this.paused = true;
          Time.timeScale = 0.0f;
          this.currGameState = GameStates.PAUSED;
          this.HideHUD();
          this.ShowPause();
        }
        // The win is celebrated once. Untimed modes end here; in timed modes play goes on until
        // the timer branch below ends it.
        if (this.CheckGoal() && !this.gameWon)
        {
          this.gameWon = true;
          this.GetComponent<AudioSource>().clip = this.winSound;
          this.GetComponent<AudioSource>().Play();
          this.winSprite.SetActive(true);
          if (!LevelManager.currGameMode.timed)
            this.StartCoroutine(this.PreEndGame());
        }
        if (LevelManager.currGameMode.timed)
        {
          if (!LevelManager.currGameMode.timeTrial)
          {
            // The countdown clamps at zero. PreEndGame switches the state to END before its first
            // yield, so this branch does not start it again on later frames.
            this.gameTimer = Mathf.Max(this.gameTimer - Time.deltaTime, 0.0f);
            if (this.gameTimer <= 0.0f)
            {
              this.gameTimer = 0.0f;
              this.StartCoroutine(this.PreEndGame());
            }
          }
          else
          {
            // A time trial counts up with no limit and ends only when the goal is met.
            this.gameTimer += Time.deltaTime;
            if (this.CheckGoal())
              this.StartCoroutine(this.PreEndGame());
          }
          this.timerDisplay = "Time: " + this.GetTimeString(this.gameTimer);
          this.timerLabel.text = this.timerDisplay;
        }
        switch (LevelManager.currGameMode.mode)
        {
          case 1:
            this.scoreLabel.text = this.score.ToString("n0") + "\n/" + LevelManager.currGameMode.targetScore.ToString("n0");
            break;
          case 2:
            this.scoreLabel.text = this.objectsHit + "/" + LevelManager.currGameMode.targetNum;
            break;
        }
        // The ticker is rebuilt every frame from tickerList, one entry per line; mode 0 never
        // shows it.
        if (LevelManager.currGameMode.mode != 0)
        {
          this.tickerLabel.text = string.Empty;
          for (int index = 0; index < this.tickerList.Count; ++index)
            this.tickerLabel.text = this.tickerLabel.text + this.tickerList[index] + "\n";
        }
        // Entries age only in MAIN, so they stay on screen through a pause.
        for (int index = 0; index < this.tickerTimerList.Count; ++index)
        {
          if (this.tickerTimerList[index] > 0.0f)
            this.tickerTimerList[index] = this.tickerTimerList[index] - Time.deltaTime;
        }
        // Expired entries are removed back to front, so a removal does not shift the indices still
        // to visit. Removing from both lists at the same index keeps them paired.
        for (int index = this.tickerTimerList.Count - 1; index >= 0; --index)
        {
          if (this.tickerTimerList[index] <= 0.0f)
          {
            this.tickerTimerList.RemoveAt(index);
            this.tickerList.RemoveAt(index);
          }
        }
        break;
      case GameStates.PAUSED:
        if (this.currController == 0)
        {
          Screen.lockCursor = false;
          Screen.showCursor = true;
        }
        // Only the start button resumes from this state; ResumeClicked does the same from the
        // Resume button.
        if (!Input.GetButtonDown(this.ctrlStart))
          break;
        Time.timeScale = 1f;
        Screen.lockCursor = true;
        Screen.showCursor = false;
        this.paused = false;
        this.currGameState = GameStates.MAIN;
        this.ShowHUD();
        this.HidePause();
        break;
      case GameStates.END:
        break;
    }
  }

  /// <summary>
  /// Called when a physics object falls. name and type are matched against the mode's target lists,
  /// and points only count in mode 1. Every call, in any mode, also queues a two-second ticker
  /// entry.
  /// </summary>
  public virtual void ObjHitFloor(string name, string type, int points)
  {
    switch (LevelManager.currGameMode.mode)
    {
      case 0:
        this.objectsHit += 1;
        this.scoreLabel.text = this.objectsHit.ToString("n0");
        break;
      case 1:
        // Each hit adds its points to the unpaid combo total and adds one to the multiplier
        // counter. The combo label appears from x2, which is the ninth hit of a combo.
        ++this.objectsHit;
        this.tempScore += points;
        this.scoreMultiplier += 1f;
        if (Mathf.FloorToInt(this.scoreMultiplier / this.multiplierIncrement) >= 2)
          this.comboLabel.text = "COMBO! x" + Mathf.FloorToInt(this.scoreMultiplier / this.multiplierIncrement);
        this.comboTimer = 0.5f;
        // Resetting comboTimer above extends a running combo; the coroutine is started only when
        // none is running.
        if (!this.inCombo)
          this.StartCoroutine(this.UpdateComboTimer());
        break;
      case 2:
        // Variant 0 counts objects whose type is listed, variant 1 counts objects whose name is
        // listed, and variant 2 counts any object.
        switch (LevelManager.currGameMode.missionVariant)
        {
          case 0:
            if (LevelManager.currGameMode.targetTypeList.Contains(type))
              ++this.objectsHit;
            break;
          case 1:
            if (LevelManager.currGameMode.targetObjList.Contains(name))
              ++this.objectsHit;
            break;
          case 2:
            ++this.objectsHit;
            break;
        }
        // Once the goal is met the bar stays full; before that, e.g. 3 of 12 targets gives 0.25.
        this.completePercent = !this.gameWon ? (float) this.objectsHit / LevelManager.currGameMode.targetNum : 1f;
        this.progressBar.value = this.completePercent;
        break;
      case 3:
        break;
    }
    string tickerText = name;
    if (LevelManager.currGameMode.mode == 1)
      tickerText = tickerText + ": " + points.ToString("n0");
    // Marks each multiplier step. With base 9 this fires when the counter is 18, 27 and so on.
    // That never happens outside mode 1, where the counter stays at 9.
    if (this.scoreMultiplier % this.multiplierIncrement == 0.0f && this.scoreMultiplier > this.multiplierIncrement)
      tickerText = tickerText + "\nCombo! x" + Mathf.FloorToInt(this.scoreMultiplier / this.multiplierIncrement);
    this.tickerList.Add(tickerText);
    this.tickerTimerList.Add(2f);
  }

  /// <summary>
  /// Waits until comboTimer runs out, then pays the combo. E.g. 10 hits of 50 points leave
  /// tempScore 500 and scoreMultiplier 19, so the multiplier floor(19 / 9) = 2 adds 1,000 to score.
  /// The counter then returns to the base for the next combo.
  /// </summary>
  public virtual IEnumerator UpdateComboTimer()
  {
    this.inCombo = true;
    while (this.comboTimer > 0.0f)
    {
      this.comboTimer -= Time.deltaTime;
      yield return null;
    }
    this.comboTimer = 0.0f;
    this.inCombo = false;
    // The combo label stays for 1.5 more scaled seconds before ClearComboLabel empties it.
    this.StartCoroutine(this.ClearComboLabel(1.5f));
    if (this.tempScore > 0)
    {
      int multiplier = Mathf.FloorToInt(this.scoreMultiplier / this.multiplierIncrement);
      int comboScore = multiplier * this.tempScore;
      this.tickerList.Add(this.tempScore.ToString("n0") + " x " + multiplier + "\n= " + comboScore.ToString("n0") + "\n");
      this.tickerTimerList.Add(3f);
      this.score += comboScore;
      this.lastScore = comboScore;
      this.tempScore = 0;
      this.scoreMultiplier = this.multiplierIncrement;
      // Mode 1 progress is score over targetScore, held at 1 once the goal is met.
      this.completePercent = !this.gameWon ? (float) this.score / LevelManager.currGameMode.targetScore : 1f;
      this.progressBar.value = this.completePercent;
    }
  }

  /// <summary>
  /// Counts sec down in scaled time, so it stalls while paused, then empties the combo label.
  /// </summary>
  public virtual IEnumerator ClearComboLabel(float sec)
  {
    while (sec > 0.0f)
    {
      sec -= Time.deltaTime;
      yield return null;
    }
    this.comboLabel.text = string.Empty;
  }

  /// <summary>
  /// Modes other than 1 and 2, mode 0 included, have no goal and return false.
  /// </summary>
  public virtual bool CheckGoal()
  {
    bool goalReached = false;
    switch (LevelManager.currGameMode.mode)
    {
      case 1:
        goalReached = this.score >= LevelManager.currGameMode.targetScore;
        break;
      case 2:
        goalReached = this.objectsHit >= LevelManager.currGameMode.targetNum;
        break;
    }
    return goalReached;
  }

  /// <summary>
  /// Starting this coroutine flags game over and switches Update to END at once. Slow motion at
  /// timeScale 0.25 lasts 1.5 scaled seconds, which is 6 real seconds, because WaitForSeconds uses
  /// scaled time. Time is then frozen and EndGame shows the results.
  /// </summary>
  public virtual IEnumerator PreEndGame()
  {
    this.gameOver = true;
    // Checked again here, so a countdown that runs out before the goal is met reports a loss.
    this.gameWon = this.CheckGoal();
    this.currGameState = GameStates.END;
    this.HideHUD();
    this.preEndGame.SetActive(true);
    Time.timeScale = 0.25f;
    yield return new WaitForSeconds(1.5f);
    Time.timeScale = 0.0f;
    this.EndGame();
  }

  public virtual void EndGame()
  {
    this.preEndGame.SetActive(false);
    if (this.currController == 0)
    {
      Screen.showCursor = true;
      Screen.lockCursor = false;
    }
    this.ShowEndGame();
    if (this.gameWon)
      this.endGameLabel.text = "Pawesome mess!";
    else
      this.endGameLabel.text = "Moar mess! Try again!";
    // Only a win unlocks further rooms.
    if (this.gameWon)
      this.UnlockLevels();
    // Normal modes keep the highest value for each house and room: score in mode 1, hits in mode
    // 2, both under the BestNormalMode2 key. A tie does not count as a new record.
    if (!LevelManager.currGameMode.timeTrial)
    {
      switch (LevelManager.currGameMode.mode)
      {
        case 1:
          this.tallyLabel.text = "Score: " + this.score.ToString("n0");
          if (this.score > PlayerPrefs.GetInt("BestNormalMode2" + LevelManager.currHouse.houseName + LevelManager.currRoom.roomName, 0))
          {
            this.highScoreLabel.text = "New High Score!";
            PlayerPrefs.SetInt("BestNormalMode2" + LevelManager.currHouse.houseName + LevelManager.currRoom.roomName, this.score);
            break;
          }
          this.highScoreLabel.text = "High Score: " + PlayerPrefs.GetInt("BestNormalMode2" + LevelManager.currHouse.houseName + LevelManager.currRoom.roomName, 0).ToString("n0");
          break;
        case 2:
          this.tallyLabel.text = "Things toppled: " + this.objectsHit + "/" + LevelManager.currGameMode.targetNum;
          if (this.objectsHit > PlayerPrefs.GetInt("BestNormalMode2" + LevelManager.currHouse.houseName + LevelManager.currRoom.roomName, 0))
          {
            this.highScoreLabel.text = "New High Score!";
            PlayerPrefs.SetInt("BestNormalMode2" + LevelManager.currHouse.houseName + LevelManager.currRoom.roomName, this.objectsHit);
            break;
          }
          this.highScoreLabel.text = "High Score: " + PlayerPrefs.GetInt("BestNormalMode2" + LevelManager.currHouse.houseName + LevelManager.currRoom.roomName, 0);
          break;
      }
    }
    else
    {
      // Time trials keep the lowest time. The very large default makes the first finished run a
      // record.
      this.tallyLabel.text = "Time: " + this.GetTimeString(this.gameTimer);
      if (this.gameTimer < PlayerPrefs.GetFloat("BestTimeTrial2" + LevelManager.currHouse.houseName + LevelManager.currRoom.roomName, 99999999999f))
      {
        this.highScoreLabel.text = "New High Score!";
        PlayerPrefs.SetFloat("BestTimeTrial2" + LevelManager.currHouse.houseName + LevelManager.currRoom.roomName, this.gameTimer);
      }
      else
        this.highScoreLabel.text = "Best Time: " + this.GetTimeString(PlayerPrefs.GetFloat("BestTimeTrial2" + LevelManager.currHouse.houseName + LevelManager.currRoom.roomName, 99999999999f));
    }
  }

  public virtual void HideHUD()
  {
    this.HUDPanel.SetActive(false);
  }

  public virtual void ShowHUD()
  {
    this.HUDPanel.SetActive(true);
  }

  public virtual void HidePause()
  {
    this.pausePanel.SetActive(false);
  }

  /// <summary>
  /// Opening the pause menu starts from the button list, with options hidden.
  /// </summary>
  public virtual void ShowPause()
  {
    this.pausePanel.SetActive(true);
    this.ShowPauseButtons();
    this.HideOptions();
  }

  public virtual void HidePauseButtons()
  {
    this.pauseButtons.SetActive(false);
  }

  public virtual void ShowPauseButtons()
  {
    this.pauseButtons.SetActive(true);
  }

  public virtual void HideOptions()
  {
    this.optionsPanel.SetActive(false);
  }

  public virtual void ShowOptions()
  {
    this.optionsPanel.SetActive(true);
  }

  public virtual void HideEndGame()
  {
    this.endGamePanel.SetActive(false);
  }

  public virtual void ShowEndGame()
  {
    this.endGamePanel.SetActive(true);
  }

  /// <summary>
  /// Does what the start button does in PAUSED, but switches the pause panel and HUD directly
  /// instead of calling the helpers.
  /// </summary>
  public virtual void ResumeClicked()
  {
    Time.timeScale = 1f;
    Screen.lockCursor = true;
    Screen.showCursor = false;
    this.paused = false;
    this.currGameState = GameStates.MAIN;
    this.pausePanel.SetActive(false);
    this.HUDPanel.SetActive(true);
  }

  /// <summary>
  /// Reloads the current scene. Awake there sets timeScale back to 1, after it was 0 while paused.
  /// </summary>
  public virtual void RestartClicked()
  {
    Screen.lockCursor = true;
    Application.LoadLevel(Application.loadedLevel);
  }

  public virtual void OptionsClicked()
  {
    this.HidePauseButtons();
    this.ShowOptions();
  }

  public virtual void OptionsBackClicked()
  {
    this.HideOptions();
    this.ShowPauseButtons();
  }

  public virtual void QuitClicked()
  {
    LevelManager.currGUIState = LevelManager.GUIStates.LEVELSELECT;
    Application.LoadLevel("MainMenu");
  }

  public virtual void ContinueClicked()
  {
    LevelManager.currGUIState = LevelManager.GUIStates.LEVELSELECT;
    Application.LoadLevel("MainMenu");
  }

  /// <summary>
  /// Restores the room and game mode that LevelManager recorded as last before reloading, so the
  /// replay uses those instead of whatever currRoom now holds.
  /// </summary>
  public virtual void ReplayClicked()
  {
    LevelManager.currRoom = LevelManager.lastRoom;
    LevelManager.currGameMode = LevelManager.lastGameMode;
    Application.LoadLevel(Application.loadedLevel);
  }

  public virtual void CinematicClicked()
  {
    Application.LoadLevel("House0Cinematic");
  }

  public virtual void TestSceneClicked()
  {
    Application.LoadLevel("House0");
  }

  public virtual void KickstarterClicked()
  {
    Application.OpenURL("http://www.game.example/");
  }

  /// <summary>
  /// Formats seconds as mm:ss.ss. E.g. 125.5 gives minutes (125.5 % 3600) / 60 = 2 and seconds
  /// 125.5 % 60 = 5.5, so 02:05.50; minutes wrap after 59.
  /// </summary>
  public virtual string GetTimeString(float t)
  {
    int minutes = (int) (t % 3600f / 60f);
    float seconds = t % 60f;
    return minutes.ToString("00") + ":" + seconds.ToString("00.00");
  }

  /// <summary>
  /// After a normal-mode win, makes this room's time trial available and unlocks the next room in
  /// roomNames order. Winning the second-to-last room also marks the house complete: e.g. with 5
  /// rooms, winning index 3 unlocks index 4 and completes the house.
  /// </summary>
  public virtual void UnlockLevels()
  {
    if (LevelManager.currGameMode.timeTrial)
      return;
    int index = System.Array.IndexOf<string>(LevelManager.currHouse.roomNames, LevelManager.currRoom.roomName);
    LevelManager.currRoom.timeTrialUnlocked = true;
    if (index < LevelManager.currHouse.rooms.Length - 1)
      LevelManager.currHouse.rooms[index + 1].unlocked = true;
    if (index != LevelManager.currHouse.rooms.Length - 2)
      return;
    LevelManager.currHouse.houseComplete = true;
  }

  /// <summary>
  /// Points the menu camera's navigation axes and submit key at the active controller's mapping, so
  /// the pause and end-game menus follow the current device.
  /// </summary>
  public virtual void SetAxesAndKeys()
  {
    this.menuCamera.verticalAxisName = ControlManager.controlList[ControlManager.currController].vert;
    this.menuCamera.horizontalAxisName = ControlManager.controlList[ControlManager.currController].horiz;
    this.menuCamera.submitKey1 = ControlManager.controlList[ControlManager.currController].submit;
  }
}
