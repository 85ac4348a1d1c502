/*
 * Runs a chain of free kicks. StartGame spawns a ball at the level's kick position and places the
 * camera, defenders and keeper. Update turns a swipe that starts at the bottom of the screen into
 * aim, power and spin, then calls Kick. FixedUpdate curves the flight, starts the keeper's dive
 * and records one goal or miss per kick. Restart runs four seconds after each kick: it goes to the
 * next level after a goal, repeats the level after a miss, or ends the game once misses equal the
 * number of life icons. The goal streak in withoutMissing drives both the fire ball and the score
 * multiplier.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
    public UIControllerChampionship gameUI;

    private GameObject ball;
    public Transform shadow;
    public Transform wall;
    public Transform goalZone;
    public Transform missZone;
    public GameObject goal;
    public GameObject fail;
    public Transform goalLeftMax;
    public Transform goalRightMax;
    
    public GameObject ballPrefab;
    public Material[] ballMaterials;
    public GameObject ballFirePrefab;
    public GameObject blackPrefab;
    private GameObject black;
    public GameObject pauseMenu;
    public GameObject gameMenu;
    public SmoothLookAtChampionship cameraScript;

    private int kickCount = 0;
    public GoalkeeperAI goalKeeper;
    public Transform defenders;

    private Vector3 startMousePos;
    private bool isMouseDown = false;
    private bool isBallKicked = false;

    public Transform ballStartPos;
    /// <summary>
    /// Index into kickPositions, clamped to the last entry, so levels past the end of the array
    /// reuse the last spot; it also scales the multiplier.
    /// </summary>
    public int curLevel = 0;
    public int score = 0;
    /// <summary>
    /// Points a goal earns: curLevel + 1, or (curLevel + 1) * 4 + (streak - 3) while a fire-ball
    /// streak runs.
    /// </summary>
    int scoreXFactor = 1;
    float kickMaxHor = 150;
    public float startBallY = -0.3f;
    float distTocamera = -2f;
    float minKickDistance = 23;
    float maxKickDistande = 64;
    float minForce = 0.98f;
    float maxForce = 1.19f;
    float curForce = 1;
    float playerForce = 1;
    /// <summary>
    /// Consecutive goals; at 3 or more, StartGame spawns a fire ball, and Miss resets it to 0.
    /// </summary>
    private int withoutMissing = 0;
    Black bl;
    public Camera ChampionshipCamera;
    public QuickShopController qiuckShopController;

    [Header("Swipe Gamplay Propperties:")]
    public Transform kickTargedDebug;
    public GameObject[] defendersArray;
    public Transform cameraXOrientir;
    public Transform[] kickPositions;

    private bool isKickStarted = false;
    private bool isCrossedGoalZone = false;
    [HideInInspector]
    public bool isPaused;
    private bool isGameOver = false;

    private RaycastHit hit;
    private bool goalKeeperIsJumped = false;
    private int goalScore = 0;
    private bool isGoal = false;

    /// <summary>
    /// Misses so far; the game ends when this equals gameUI.hud.goalIcons.Length, so that array's
    /// length is the number of lives.
    /// </summary>
    private int missCount = 0;
    private Vector3 maxLeftPos, maxRightPos;
    private Vector3 middleMousePos, endMousePos;

    float maxDist, curDist, backDist, kickDirX;
    /// <summary>
    /// Sideways curve set by the swipe, kept between -0.8 and 0.8; FixedUpdate turns the velocity
    /// by 45 * ballSpinValue degrees per second.
    /// </summary>
    float ballSpinValue = -0.5f;

    private Vector2 maxMousePos;
    /// <summary>
    /// firstMaxPoint is the screen point the kick aims at: the swipe's farthest sideways point, or
    /// its end point.
    /// </summary>
    private Vector3 firstMaxPoint, secondMaxPoint;
    /// <summary>
    /// Start time of the rising part of the swipe; it is reset every frame while the finger stays
    /// near its start height, so power measures only the upward stroke.
    /// </summary>
    float startmousetime;

    /// <summary>
    /// Replaces the current ball with a fire ball at the same kick position and sets the streak to
    /// 3. The multiplier becomes (curLevel + 1) * 4, for example 8 on level 1, and StartGame keeps
    /// spawning fire balls until a miss.
    /// </summary>
    void ActivateFireBall()
    {
        Destroy(ball);
        ball = Instantiate(ballFirePrefab, kickPositions[Mathf.Min(curLevel, kickPositions.Length - 1)].position, new Quaternion(0, 0, 0, 0));
        withoutMissing = 3;
        scoreXFactor = (curLevel + 1) * 4 + (withoutMissing - 3);
        // The level display shows the new factor at once; the HUD multiplier follows one second
        // later.
        Invoke("ShowXScaler", 0f);
        Invoke("SetXFactor", 1);
        gameUI.hud.UpdateFireBallProgress(withoutMissing);
    }

    void TurnOffWind()
    {
        foreach (GameObject o in defendersArray)
        {
            o.SetActive(false);
        }
    }

    void Start()
    {
        Time.timeScale = 1;
        UIControllerChampionship.chInstance.game.isPaused = false;

        gameUI.hud.ResetGoals();
        StartGame();

        // StartGame has just randomized the defenders; these lines override that, so the first
        // kick always faces defenders 0 and 1 only. The array needs at least four entries.
        defendersArray[0].SetActive(true);
        defendersArray[1].SetActive(true);
        defendersArray[2].SetActive(false);
        defendersArray[3].SetActive(false);
        
        black = Instantiate(blackPrefab);
        bl = black.GetComponent<Black>();
        bl.SetAlpha(0, 1);

        scoreXFactor = 1;
        // The analytics event is sent only when Analytics.gua exists.
        if (Analytics.gua != null)
        {
            AnaliticController.SendEvent("Game", "Championship", -1);
        }
    }

    /// <summary>
    /// Runs after a goal; the higher level moves the ball to the next kick position and raises the
    /// multiplier.
    /// </summary>
    void NextLevel()
    {
        curLevel++;
        ContinueGame();
    }

    /// <summary>
    /// If every life is gone, gives one back by lowering missCount and refreshing the icons, then
    /// starts a new kick at the current level.
    /// </summary>
    public void ContinueGame()
    {
        if (missCount == gameUI.hud.goalIcons.Length)
        {
            missCount--;
            UpdateLifeBalls();
        }
        StartGame();
    }

    void SetXFactor()
    {
        gameUI.hud.SetXFactor(scoreXFactor);
    }

    /// <summary>
    /// Resets the state for one kick; it runs at start, from Restart after every kick, and on
    /// continue.
    /// </summary>
    void StartGame()
    {
        // Stops emission on the previous fire ball's particle emitters before a new ball takes its
        // place.
        if (ball != null && ball.tag == "Fire ball") 
        {
            ParticleEmitter[] particles = ball.GetComponentsInChildren<ParticleEmitter>();
            foreach (ParticleEmitter p in particles) 
            {
                p.emit = false;
            }
        }
        // A streak of three or more goals spawns a fire ball; otherwise the regular ball gets the
        // material whose index is stored in PlayerPrefs.
        ball = Instantiate((withoutMissing < 3 ? ballPrefab : ballFirePrefab), kickPositions[Mathf.Min(curLevel, kickPositions.Length - 1)].position, new Quaternion(0, 0, 0, 0));
        if (withoutMissing < 3)
        {
            ball.GetComponent<Renderer>().material = ballMaterials[PlayerPrefs.GetInt(Model.plPref_CurrentBallIndex)];
        }
        // Example: level 2 with a streak of 4 gives (2 + 1) * 4 + 1 = 13 points per goal; without
        // a streak it gives 3.
        if (withoutMissing > 2)
        {
            scoreXFactor = (curLevel + 1) * 4 + (withoutMissing - 3);
        }
        else
        {
            scoreXFactor = curLevel + 1;
        }
        ShowXScaler();
        Invoke("SetXFactor", 1);

        qiuckShopController.ResetStates();
        // The quick-shop super ball button is locked while a fire ball is already in play.
        if (withoutMissing > 2)
        {
            qiuckShopController.LockButton(qiuckShopController.superBallButton);
        }

        curForce = 1;
        goal.SetActive(false);
        fail.SetActive(false);
        // Clearing these flags re-arms the one-outcome check in FixedUpdate and lets Update accept
        // a new swipe.
        isCrossedGoalZone = false;
        isBallKicked = false;
        isKickStarted = false;

        // Puts the camera 5 units behind the ball on the side away from the wall, at height 0.67,
        // looking at the wall. The follow script stays locked for one second so it does not move
        // the camera from here.
        Vector3 cameraPosition = ball.transform.position + Vector3.up + ((ball.transform.position - wall.position).normalized * 5f);
        cameraPosition.y = 0.67f;
        ChampionshipCamera.transform.position = cameraPosition;
        ChampionshipCamera.transform.LookAt(wall.position);

        shadow.position = new Vector3(ball.transform.position.x, shadow.position.y, ball.transform.position.z);
        cameraScript.isLocked = true;
        Invoke("UnlockCam", 1);
        // The keeper may dive once per kick; Waiting restarts its side-to-side sway.
        goalKeeperIsJumped = false;
        goalKeeper.Waiting();

        bool b = Random.Range(-1f, 1f) > 0;
        // Defenders stand 14 units from the ball toward the wall and face the camera. Each one
        // shows with a 50% chance, so a kick may face none.
        Vector3 defendersPosition = ball.transform.position + (wall.position - ball.transform.position).normalized * 14;
        defendersPosition.y = -0.97f;
        defenders.position = defendersPosition;

        defenders.LookAt(ChampionshipCamera.transform.position);
        foreach (GameObject o in defendersArray)
        {
            o.SetActive((Random.value < 0.5f));
        }
    }

    void UnlockCam()
    {
        cameraScript.isLocked = false;
    }

    /// <summary>
    /// Does nothing with no ball, while paused or after game over; the shadow follows the ball even
    /// before the kick.
    /// </summary>
    void FixedUpdate()
    {
        if (ball == null || isPaused || isGameOver)
        {
            return;
        }

        if (isBallKicked)
        {
            //magnus kick
            if (ball.GetComponent<Rigidbody>().velocity.z > 0 && !isCrossedGoalZone)
            {
                // Curve: a point one second ahead along the velocity is rotated around the ball
                // about the vertical axis, and the offset becomes the new velocity, so the
                // direction turns but the speed stays the same. This happens only while the ball
                // moves toward the goal. Example: a spin of -0.15 turns the path by -6.75 degrees
                // each second.
                cameraXOrientir.position = ball.transform.position + ball.GetComponent<Rigidbody>().velocity;
                cameraXOrientir.RotateAround(ball.transform.position, Vector3.up, Time.fixedDeltaTime * 45 * ballSpinValue);
                ball.GetComponent<Rigidbody>().velocity = cameraXOrientir.position - ball.transform.position;
            }
        
            // The keeper dives once, when the ball comes within 15 units of it along z. If the
            // ball is right of the keeper, or less than 0.5 to its left, the keeper jumps right.
            // More than 0.5 to the left, it jumps left; exactly 0.5, it jumps up. Example: keeper
            // at 0 and ball at 1 calls JumpRight(1).
            if (ball.transform.position.z > goalKeeper.GetComponent<Transform>().position.z - 15 && !goalKeeperIsJumped)
            {
                goalKeeperIsJumped = true;
                if (goalKeeper.GetComponent<Transform>().position.x - ball.transform.position.x < 0.5f)
                {
                    goalKeeper.JumpRight(ball.transform.position.x);
                }
                else if (goalKeeper.GetComponent<Transform>().position.x - ball.transform.position.x > 0.5f)
                {
                    goalKeeper.JumpLeft(ball.transform.position.x);
                }
                else { goalKeeper.JumpUp(); }
            }


            // The first physics step past the goal zone decides the kick. A goal needs x between
            // the two post markers and y below 1.2; anything else is a miss, and the flag stops
            // the result from being counted twice.
            if (!isCrossedGoalZone)
            {
                if (ball.transform.position.z > goalZone.transform.position.z)
                {
                    isCrossedGoalZone = true;

                    if (ball.transform.position.x > goalLeftMax.transform.position.x)
                    {
                        if (ball.transform.position.x < goalRightMax.transform.position.x)
                        {
                            if (ball.transform.position.y < 1.2f)
                            {
                                Goal();
                                // Slows the scored ball to speed 0.3 so it stays near the goal.
                                ball.GetComponent<Rigidbody>().velocity = ball.GetComponent<Rigidbody>().velocity.normalized * 0.3f;
                            }
                            else
                            {
                                Miss();                       
                            }
                        }
                        else
                        {
                            Miss();
                        }
                    }
                    else
                    {
                        Miss();
                    }
                }
            }

            if (!isCrossedGoalZone)
            {
                // A ball whose forward speed drops below 2 before it reaches the goal zone,
                // because it stalled or bounced back, counts as a miss.
                if (ball.GetComponent<Rigidbody>().velocity.z < 2)
                {
                    if (ball.transform.position.z < goalZone.transform.position.z)
                    {
                        Miss();
                        isCrossedGoalZone = true;
                    }
                }
            }
        }

        // The shadow sits 0.3 to the left of the ball plus 0.2 per unit of height; at y = 1 it is
        // 0.5 to the left.
        shadow.position = new Vector3(ball.transform.position.x - (0.3f + ball.transform.position.y * 0.2f), shadow.position.y, ball.transform.position.z);
    }

    /// <summary>
    /// A goal is worth the multiplier set in StartGame. The streak goes up, the third goal in a row
    /// shows the super-goal banner, and the score popup appears 1.5 s later.
    /// </summary>
    void Goal()
    {
        isGoal = true;
        SoundsController.instance.goal.Play();

        goal.transform.position = new Vector3(ball.transform.position.x, ball.transform.position.y, goal.transform.position.z);
        goal.SetActive(true);
        goalScore = scoreXFactor;
        score += goalScore;
        withoutMissing++;
        if (withoutMissing > 2)
        {
            gameUI.hud.ShowSuperGoal();
        }
        else
        {
            gameUI.hud.ShowGoal();
        }
        Invoke("ShowScore", 1.5f);

        gameUI.hud.UpdateFireBallProgress(withoutMissing);

        // kickCount counts goals only; any goal hides the tutorial hint.
        kickCount++;
        gameUI.hud.OnHideTutorial();
    }

    void ShowXScaler()
    {
        gameUI.hud.ShowLevel(scoreXFactor, true);
    }

    void ShowScore()
    {
        gameUI.hud.ShowScore(goalScore);
        gameUI.hud.SetScore(score);
    }

    /// <summary>
    /// Ends the streak and costs a life; the life icons change 1.5 s later.
    /// </summary>
    void Miss()
    {
        isGoal = false;

        gameUI.hud.ShowMiss();
        withoutMissing = 0;
        gameUI.hud.UpdateFireBallProgress(withoutMissing);
        missCount++;
        fail.transform.position = new Vector3(ball.transform.position.x, ball.transform.position.y,
                                             fail.transform.position.z);
        fail.SetActive(true);
        Invoke("UpdateLifeBalls", 1.5f);
    }

    void UpdateLifeBalls()
    {        
        gameUI.hud.SetMisses(missCount);
    }

    void Update()
    {
        if (isPaused)
            return;        
        

        if (Input.GetMouseButtonDown(0))
        {
            Vector3 mPos = Input.mousePosition;
            // Only a press in the bottom fifth of the screen starts a swipe, and every tracker
            // restarts from that point.
            if (mPos.y < Screen.height * 0.2f)
            {
                isMouseDown = true;
                maxMousePos = startMousePos = Input.mousePosition;
                maxRightPos = maxLeftPos = Input.mousePosition;
                maxDist = curDist = backDist = 0;
                ballSpinValue = 0;
                startmousetime = Time.time;
                // Zero marks middleMousePos as unset until the finger first rises past the
                // threshold.
                middleMousePos = Vector3.zero;
            }
        }
        if (isMouseDown)
        {
            if (maxLeftPos.x > Input.mousePosition.x)
            {
                maxLeftPos = Input.mousePosition;
            }
            if (maxRightPos.x < Input.mousePosition.x)
            {
                maxRightPos = Input.mousePosition;
            }
            if (middleMousePos == Vector3.zero)
            {
                // The first point 1% of the screen height above the start is where power measuring
                // begins.
                if (Input.mousePosition.y > (startMousePos.y + Screen.height * 0.01f))
                {
                    middleMousePos = Input.mousePosition;
                }
            }
            if (Input.mousePosition.y < (startMousePos.y + Screen.height*0.01f))
            {
                startmousetime = Time.time;
            }
        }
        // The kick fires on release, or once the finger has been rising for more than a second,
        // but only when it is above the start threshold; a release below the threshold does not
        // kick, and any release ends the swipe.
        if ((isMouseDown && Input.GetMouseButtonUp(0) && Input.mousePosition.y > (startMousePos.y + Screen.height * 0.01f)) ||
            (isMouseDown && (Time.time - startmousetime) > 1.0f && Input.mousePosition.y > (startMousePos.y + Screen.height * 0.01f)))
        {
            isMouseDown = false;

            if (!isBallKicked)
            {       
                endMousePos = Input.mousePosition;
                // Power is 0.1 plus the length of the rising stroke, in screen heights per second,
                // capped at 2. Example: half the screen height in 0.25 s gives 0.5 / 0.25 = 2, so
                // playerForce is 2.1.
                playerForce = 0.1f + Mathf.Min(2.0f, Vector3.Distance(middleMousePos, endMousePos) / Screen.height / (Time.time - startmousetime));
                print(playerForce);
                // Spin comes from how far the end of the swipe pulled back from its extreme
                // sideways point, as a share of screen width, and that extreme point becomes the
                // aim. Example: a peak at x = 800 and an end at 600 on a screen 1000 wide gives
                // -0.2, which the 0.75 scale makes -0.15.
                if (maxRightPos.x != startMousePos.x && maxLeftPos.x == startMousePos.x)
                {
                    if (endMousePos.x < maxRightPos.x)
                    {
                        ballSpinValue = -(maxRightPos.x - endMousePos.x) / Screen.width;
                        firstMaxPoint = maxRightPos;
                    }
                    else
                    {
                        firstMaxPoint = endMousePos;
                    }
                }
                else if (maxLeftPos.x != startMousePos.x && maxRightPos.x == startMousePos.x)
                {
                    if (endMousePos.x > maxLeftPos.x)
                    {
                        ballSpinValue = -(maxLeftPos.x - endMousePos.x) / Screen.width;
                        firstMaxPoint = maxLeftPos;
                    }
                    else
                    {
                        firstMaxPoint = endMousePos;
                    }
                }
                else
                {
                    // When the finger went both ways, the side the swipe ended on picks the
                    // opposite extreme as the aim point.
                    if (endMousePos.x > startMousePos.x)
                    {
                        ballSpinValue = -(maxLeftPos.x - endMousePos.x) / Screen.width;
                        firstMaxPoint = maxLeftPos;
                    }
                    else
                    {
                        ballSpinValue = -(maxRightPos.x - endMousePos.x) / Screen.width;
                        firstMaxPoint = maxRightPos;
                    }
                }
                ballSpinValue *= 0.75f;
                if (ballSpinValue > 0.8f)
                {
                    ballSpinValue = 0.8f;
                }
                if (ballSpinValue < -0.8f)
                {
                    ballSpinValue = -0.8f;
                }

                Kick();
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            isMouseDown = false;
        }

    }

    /// <summary>
    /// Aims at the world point 20 units in front of the camera under firstMaxPoint. Lift is 0.216 /
    /// playerForce and the whole vector is multiplied by 31.2 * curForce * playerForce. Vertical
    /// speed therefore stays about 6.74 * curForce, while a faster swipe only adds forward speed
    /// and flattens the shot.
    /// </summary>
    void Kick()
    {
        print("Kick");

        cameraXOrientir.position = ChampionshipCamera.ScreenToWorldPoint(new Vector3(firstMaxPoint.x, firstMaxPoint.y, 20));
        kickTargedDebug.position = cameraXOrientir.position;
        Vector3 dir = new Vector3((cameraXOrientir.position - ball.transform.position).normalized.x, 
                                  0.18f/playerForce*1.2f , 
                                  (cameraXOrientir.position - ball.transform.position).normalized.z) * 39f * curForce * (playerForce*0.8f);
        ball.GetComponent<Rigidbody>().velocity = dir;

        if (ball.tag == "Fire ball")
        {
            SoundsController.instance.firekick.Play();
        }
        else 
        {
            SoundsController.instance.kick.Play();
        }
                
        isBallKicked = true;

        // Restart runs 4 s after the kick, whatever the outcome.
        Invoke("Restart", 4);
    }    

    /// <summary>
    /// If misses equal the number of life icons, shows game over and opens the continue popup 2 s
    /// later; otherwise a goal advances the level and a miss replays it.
    /// </summary>
    void Restart()
    {
        if (missCount == gameUI.hud.goalIcons.Length)
        {
            gameUI.hud.GameOver();
            gameUI.Invoke("OnShowContinuePopup", 2);
        }
        else
        {
            if (isGoal)
            {
                NextLevel();
            }
            else
            {
                StartGame();
            }
        }
    }
      

    void PauseGame()
    {
        isPaused = true;
    }

    void ResumeGame()
    {
        isPaused = false;
    }
}
