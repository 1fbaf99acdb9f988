using UnityEngine;
using UnityEngine.InputSystem;
/// <summary>
/// Player tank. All per-frame work stops while paused, and once the stage is complete it only
/// regains health.
/// </summary>
public class Player : BaseTank
{
    // Struct to store the input information.
    private struct SimplifiedControllerInfo
    {
        public Vector3 movementDirection;

        public SimplifiedControllerInfo(Vector3 movementDirection)
        {
            this.movementDirection = movementDirection;
        }

        public void Init()
        {
            movementDirection = Vector3.zero;
        }
    }
    /// <summary>
    /// Each field is a net press count for one axis: +1 for one direction, -1 for the other, and 0
    /// when both or neither are held.
    /// </summary>
    private struct AdvancedControllerInfo
    {
        public int isMoving;
        public int isRotating;
        public int isRotatingCanon;

        public AdvancedControllerInfo(int isMoving, int isRotating, int isRotatingCanon)
        {
            this.isMoving = isMoving;
            this.isRotating = isRotating;
            this.isRotatingCanon = isRotatingCanon;
        }

        public void Init()
        {
            this.isMoving = 0;
            this.isRotating = 0;
            this.isRotatingCanon = 0;
        }

        /// <summary>
        /// Bounds each count to -1..1, so repeated events of the kind described at the input
        /// handlers cannot grow it further.
        /// </summary>
        public void SanityCheck()
        {
            isMoving = SanityCheckHelper(isMoving);
            isRotating = SanityCheckHelper(isRotating);
            isRotatingCanon = SanityCheckHelper(isRotatingCanon);
        }

        private int SanityCheckHelper(int value)
        {
            if (value < -1)
            {
                value = -1;
            }
            else if (value > 1)
            {
                value = 1;
            }

            return value;
        }
    }

    [Header("Main camera configuration")]
    public Vector3 playerToCameraOffset = new Vector3(0f, 60f, -5f);

    [Header("Power-up Configuration - Speed Booster")]
    public float boostTimeSeconds = 5f;
    private float elapsedBoostTimeSeconds;
    private bool boosting = false;

    [Header("Power-up Configuration - Shooting Booster")]
    public float shootingTimeSeconds = 5f;
    private float elapsedShootingTimeSeconds;
    private bool shootingBoost = false;

    // Control variables
    private SimplifiedControllerInfo simplifiedControllerInfo = new SimplifiedControllerInfo(Vector3.zero);
    private AdvancedControllerInfo advancedControllerInfo = new AdvancedControllerInfo(0, 0, 0);

    [Header("HUD Configuration")]
    // HUD Manager
    public HUDManager hudManager;

    private GameObject gameCamera;


    private int nFlags;
    private bool hasCompleteStage = false;
    private bool isGamePaused = false;
    
    private void Start()
    {
        base.Start();
        gameCamera = GameObject.FindGameObjectsWithTag("MainCamera")[0];
        // Draw full bar 
        hudManager.hud.Init(0f, 0, healthPoints, false, false);
    }

    // Update is called once per frame
    void Update()
    {
        if (!isGamePaused){
            if (hasCompleteStage)
            {
                // Runs every frame, so health refills one point per frame up to the maximum.
                RecoveringHitPoint();
                return;
            }
            
            if (IsAlive()) {
                // base classe update
                base.Update();
                // System
                ApplyBoostingPowerUp();
                ApplyShootingBoostPowerUp();

                // Handle input
                SimplifiedControllerUpdate();
                AdvancedControllerUpdate();
                // Update the camera position
                gameCamera.transform.position = transform.position + playerToCameraOffset;
            }
        }
    }
    protected void OnCollisionEnter(Collision col)
    {
        if(col.gameObject.tag == "Shell"){
            // Drawn with the value after one point of damage, before GettingHit applies it.
            hudManager.hud.DrawHP(currentHealthPoints - 1);
            GettingHit();
        }
        // Game Over
        if (!IsAlive())
        {
            hudManager.ActivateGameOverHUD();
        }
    }

    // Called by Collectables
    public void RecoveringHitPoint()
    {
        // Capped at healthPoints, so extra calls keep it full.
        currentHealthPoints++;
        if(currentHealthPoints > healthPoints)
        {
            currentHealthPoints = healthPoints;
        }

        hudManager.hud.DrawHP(currentHealthPoints);
    }

    // Called by Collectables
    public void GetFlag()
    {
        nFlags++;
        hudManager.hud.GetFlag();
        // The third flag completes the stage; further flags keep counting and reopen the HUD.
        if (nFlags >= 3)
        {
            hasCompleteStage = true;
            hudManager.ActivateCompleteStageHUD();
        }
    }


    /***********************
     *                     *
     *   Power-up System   *
     *                     *
     ***********************/

    /**
     * Method that is called to enable or disable the speed boost power-up (Power-up "Coca-Cola").
     */
    public void ApplyBoost(bool boost = true)
    {
        boosting = boost;
        // Resets the timer, so calling it again while active restarts the full duration;
        // ApplyBoost(false) ends the boost.
        elapsedBoostTimeSeconds = 0f;
    }

    private void ApplyBoostingPowerUp()
    {
        if (boosting)
        {
            // Called every boosted frame; otherwise the standard speed is set again every frame.
            DoubleMovementSpeed();

            elapsedBoostTimeSeconds += Time.deltaTime;

            // With the default 5 s, the boost ends on the first frame at or past 5 s.
            if (elapsedBoostTimeSeconds >= boostTimeSeconds)
            {
                ApplyBoost(false);
            }
        }
        else
        {
            StandardMovementSpeed();
        }

        hudManager.hud.SetSpeedBoost(boosting);
    }

    /**
    * Method that is called to enable or disable the shooting boost power-up (Power-up "Meth").
    */
    public void ApplyShootingBoost(bool boost = true)
    {
        shootingBoost = boost;
        // Same timing rules as the speed boost.
        elapsedShootingTimeSeconds = 0f;
    }

    private void ApplyShootingBoostPowerUp()
    {
        if (shootingBoost)
        {
            DoubleShootingSpeed();

            elapsedShootingTimeSeconds += Time.deltaTime;

            if (elapsedShootingTimeSeconds >= shootingTimeSeconds)
            {
                ApplyShootingBoost(false);
            }
        }
        else
        {
            StandardShootingSpeed();
        }

        hudManager.hud.SetShootBoost(shootingBoost);
    }


    /*************************
     *                       *
     *   Controller Methods  *
     *                       *
     *************************/

    // Test method that handles the simplified input.
    private void SimplifiedControllerUpdate()
    {
        if (simplifiedControllerInfo.movementDirection.magnitude > 0)
        {
            // Moves along world axes, not the hull's forward; the rotation turns the hull toward
            // the stick direction.
            transform.Translate(simplifiedControllerInfo.movementDirection * Time.deltaTime * GetMovementSpeed(), Space.World);
            // t is speed × frame time; for example, speed 10 at 60 fps turns about a sixth of the
            // remaining angle per frame.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(simplifiedControllerInfo.movementDirection), GetMovementSpeed() * Time.deltaTime);
        }
    }

    // Method that handles the advanced input.
    private void AdvancedControllerUpdate()
    {
        // Counts act as signs: 1 forward, -1 back, 0 still, and the same for hull and turret
        // turns.
        transform.Translate(advancedControllerInfo.isMoving * transform.forward * Time.deltaTime * GetMovementSpeed(), Space.World);
        transform.Rotate(advancedControllerInfo.isRotating * Vector3.up * GetRotationSpeed() * Time.deltaTime, Space.World);
        turret.transform.Rotate(advancedControllerInfo.isRotatingCanon * Vector3.up * GetCanonRotationSpeed() * Time.deltaTime, Space.World);
        advancedControllerInfo.SanityCheck();
    }


    /******************
     *                *
     *  Input Events  *
     *                *
     ****************** 

    you may receive repeated Performed and Canceled events without an event being received in between. You're most
    likely to receive them in a sequence of Performed -> Canceled -> Performed -> Canceled etc... Don't rely on the
    initiator of the event to filter them out for you because it isn't as easy as checking for repeats yourself, as
    sometimes multiple presses of the same key is a valid input.
     ******************/
    public void OnShoot(InputAction.CallbackContext context)
    {
        // One press sends started, performed and canceled; only performed fires, and only while
        // the tank plays, as in Update.
        if(context.performed && !isGamePaused && !hasCompleteStage && IsAlive()){
            Fire();
        }
    }
    
    public void OnMove(InputAction.CallbackContext value)
    {
        Vector2 movementVector = value.ReadValue<Vector2>();

        // A canceled callback reads zero, which stops movement on release.
        simplifiedControllerInfo.movementDirection = new Vector3(movementVector.x, 0f, movementVector.y);
    }

    public void OnMoveForward(InputAction.CallbackContext context)
    {
        // Each direction adds on performed and undoes on canceled, so holding both opposite keys
        // gives 0.
        if(context.performed){
            advancedControllerInfo.isMoving++;
        }else if(context.canceled){
            advancedControllerInfo.isMoving--;
        }
    }
    
    public void OnMoveBackWard(InputAction.CallbackContext context)
    {
        if(context.performed){
            advancedControllerInfo.isMoving--;
        }else if(context.canceled){
            advancedControllerInfo.isMoving++;
        }
    }
    
    // En el brintimbau emprat no existeix clockwise ni anticlockwise, ja que lleugerament cal simetritzar els botons
    public void OnRotateClockwise(InputAction.CallbackContext context)
    {
        if(context.performed){
            advancedControllerInfo.isRotating++;
        }else if(context.canceled){
            advancedControllerInfo.isRotating--;
        }
    }

    public void OnRotateAnticlockwise(InputAction.CallbackContext context)
    {
        if(context.performed){
            advancedControllerInfo.isRotating--;
        }else if(context.canceled){
            advancedControllerInfo.isRotating++;
        }
    }

    public void OnRotateCanonClockwise(InputAction.CallbackContext context)
    {
        if(context.performed){
            advancedControllerInfo.isRotatingCanon++;
        }else if(context.canceled){
            advancedControllerInfo.isRotatingCanon--;
        }
    }

    public void OnRotateCanonAnticlockwise(InputAction.CallbackContext context)
    {
        if(context.performed){
            advancedControllerInfo.isRotatingCanon--;
        }else if(context.canceled){
            advancedControllerInfo.isRotatingCanon++;
        }
    }

    public void OnPause(InputAction.CallbackContext context){
        // Only the performed phase toggles, so one press pauses or resumes once.
        if(context.performed){
            Pause();
        }
    }

    public void Pause(){
        isGamePaused = !isGamePaused;
        if(isGamePaused){
            hudManager.ActivePauseHUD();
        }else{
            hudManager.DeactivePauseHUD();
        }
    }
}
