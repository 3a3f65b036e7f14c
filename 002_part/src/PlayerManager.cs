/*
 * Controls a physics-driven ball in Unity. FixedUpdate casts a short ray downward to detect ground
 * contact, turns the input axes into camera-relative velocity changes, handles jumping and
 * power-up use, and sets the rolling-sound volume from horizontal speed. Spawn and Respawn place
 * the ball, grow it and its shadow during an on-screen countdown, then switch on gravity,
 * collision detection, movement and the timer. OnTriggerEnter reacts to obstacles, pickups, coins,
 * checkpoints, camera zones, the ocean and the finish, chosen by tag and object name. Several
 * coroutines clear canMove and later restore it from rigidbody.useGravity, pickups store
 * powerUpState for ActivatePowerUp, and Respawn reads the checkpoint fields.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerManager : MonoBehaviour
{
    public float maxSpeed = 2.5f;
    public float accRate = 8f;
    public float flySpeed = 3f;
    /// <summary>
    /// Jump writes jumpDistY straight into vertical velocity, while jumpDistX scales a forward
    /// force by the current horizontal speed.
    /// </summary>
    public int jumpDistY = 3;
    public int jumpDistX = 1;
    public TimeManager timeManager;
    public LevelManager levelManager;
    public GUIManager guiManager;
    public AudioManager audioManager;
    public CameraManager cameraManager;
    public CollideDetect collideDetect;
    public GameObject mainCamera;
    public Projector shadowProjector;
    public Transform startLocation;
    public GameObject laserParticle;
    public GameObject mineParticle;
    public LayerMask rayHiLayer;
    public int score1;
    /// <summary>
    /// Only one power-up is held at a time, so a new pickup overwrites an unused one.
    /// </summary>
    private PowerUpState powerUpState = PowerUpState.none;
    private Vector3 camForward;
    private Vector3 camRight;
    private Vector3 dir;
    /// <summary>
    /// Both flags are recomputed from the raycast every FixedUpdate, so Jump clearing canJump lasts
    /// only until the next physics step.
    /// </summary>
    private bool canJump = true;
    private bool onGround = true;
    private bool canMove = false;
    private bool canRespawn = true;
    private bool hasCheckpoint = false;
    /// <summary>
    /// Holds the trigger's Transform, so Respawn uses wherever that object is at respawn time.
    /// </summary>
    private Transform checkpointPos;
    /// <summary>
    /// Horizontal speed from the last FixedUpdate, read by the acceleration check, Jump and the
    /// audio volume.
    /// </summary>
    private float curSpeed;
    private Vector3 velocity;
    private RaycastHit hit;

    public IEnumerator Spawn()
    {
        transform.position = new Vector3(startLocation.position.x, startLocation.position.y + 0.25f, startLocation.position.z);
        yield return new WaitForSeconds(2.0f);
        audioManager.PlayAudio(1);
        guiManager.countdown = "3";
        yield return new WaitForSeconds(0.5f);
        // The grow and shadow coroutines start at 2.5 s and run side by side for 1.5 s, reaching
        // full size at 4.0 s, when "1" appears.
        renderer.enabled = true;
        StartCoroutine(ReScale(transform, new Vector3(0.14f, 0.14f, 0.14f), 1.5f));
        StartCoroutine(ScaleProjection(shadowProjector, 30.0f, 1.5f));
        yield return new WaitForSeconds(0.5f);
        guiManager.countdown = "2";
        yield return new WaitForSeconds(1);
        guiManager.countdown = "1";
        yield return new WaitForSeconds(1);
        guiManager.countdown = "Go!";
        collideDetect.isEnabled = true;
        rigidbody.useGravity = true;
        canMove = true;
        timeManager.StartCounting();
        yield return new WaitForSeconds(1);
        guiManager.countdown = string.Empty;
    }
    
    public IEnumerator Respawn()
    {
        collideDetect.Restart();
        score1 = 0;
        // Shrinking to the same tiny scale and projector angle the finish sequence ends at gives
        // the countdown grow a fixed starting point.
        transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        shadowProjector.fieldOfView = 0.1f;
        renderer.enabled = false;
        canMove = false;
        // Gravity off and zero velocity keep the ball resting where it is placed for the whole
        // countdown.
        rigidbody.useGravity = false;
        rigidbody.velocity = new Vector3(0, 0, 0);
        
        if(hasCheckpoint)
            transform.position = checkpointPos.position;
        else
            transform.position = new Vector3(startLocation.position.x, startLocation.position.y + 0.25f, startLocation.position.z);
        
        powerUpState = PowerUpState.none;
        yield return new WaitForSeconds(1.0f);
        audioManager.PlayAudio(1);
        guiManager.countdown = "3";
        yield return new WaitForSeconds(0.5f);
        renderer.enabled = true;
        StartCoroutine(ReScale(transform, new Vector3(0.14f, 0.14f, 0.14f), 1.5f));
        StartCoroutine(ScaleProjection(shadowProjector, 30.0f, 1.5f));
        yield return new WaitForSeconds(0.5f);
        guiManager.countdown = "2";
        yield return new WaitForSeconds(1);
        guiManager.countdown = "1";
        yield return new WaitForSeconds(1);
        guiManager.countdown = "Go!";
        collideDetect.isEnabled = true;
        rigidbody.useGravity = true;
        canMove = true;
        timeManager.StartCounting();
        yield return new WaitForSeconds(1);
        guiManager.countdown = string.Empty;
    }

    public void Mute()
    {
        audio.volume = 0;
    }

    void FixedUpdate()
    {
        if(Physics.Raycast(transform.position, Vector3.down, out hit, 0.078f, rayHiLayer.value) && hit.transform.tag != "Player")
        {
            onGround = true;
            canJump = true;
        }
        else
        {
            onGround = false;
            canJump = false;
        }
        
        if(canMove)
        {
            // Reaching maxSpeed does not stop acceleration; it only switches from accRate to
            // flySpeed. For example, at a 0.02 s step with full Vertical input, the ground rate
            // adds 0.16 per step and the other rate adds 0.06.
            if(onGround && curSpeed < maxSpeed)
            {
                dir.x = Input.GetAxis("Vertical") * accRate * Time.deltaTime;
                dir.z = Input.GetAxis("Horizontal") * accRate * Time.deltaTime;
                // The camera forward vector is flattened but not normalized, so the forward push
                // shrinks as the camera tilts toward vertical.
                rigidbody.velocity += Camera.main.transform.right * dir.z + new Vector3(Camera.main.transform.forward.x,0,Camera.main.transform.forward.z) * dir.x;
            }
            else
            {
                dir.x = Input.GetAxis("Vertical") * flySpeed * Time.deltaTime;
                dir.z = Input.GetAxis("Horizontal") * flySpeed * Time.deltaTime;
                rigidbody.velocity += Camera.main.transform.right * dir.z + new Vector3(Camera.main.transform.forward.x,0,Camera.main.transform.forward.z) * dir.x;
            }
            
            if(Input.GetButton("Jump") && canJump) Jump();
            
            // With both axes near rest, horizontal velocity is multiplied by 0.98 each step while
            // vertical velocity is kept. A speed of 2.0 falls to about 0.73 after 50 steps.
            if(Mathf.Abs(Input.GetAxis("Vertical")) < 0.1f && Mathf.Abs(Input.GetAxis("Horizontal")) < 0.1f)
                rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, rigidbody.velocity.z) * 0.98f + Vector3.up * rigidbody.velocity.y;
        }
        
        curSpeed = new Vector3(rigidbody.velocity.x, 0 , rigidbody.velocity.z).magnitude;
        
        // Volume is speed over 5, clamped to 0..1. A speed of 2.5 gives 0.5, and any speed of 5 or
        // more gives full volume.
        if(onGround)
            audio.volume = Mathf.Clamp01(curSpeed / 5.0f);
        else
            audio.volume = 0;
        
        // ActivatePowerUp resets powerUpState before its first yield, so holding the button fires
        // it once per pickup rather than every step.
        if(Input.GetAxis("Activate") != 0 && powerUpState != PowerUpState.none)
            StartCoroutine(ActivatePowerUp());
    }
    
    public IEnumerator ActivatePowerUp()
    {
        audioManager.PlayAudio(12);
        switch(powerUpState)
        {
            case PowerUpState.speed:
                powerUpState = PowerUpState.none;
                guiManager.powerUp = string.Empty;
                // The push runs from the camera toward the ball in the horizontal plane. If the
                // camera is directly above, the zero vector normalizes to zero and there is no
                // push.
                Vector3 directionVector = transform.position - mainCamera.transform.position;
                directionVector.y = 0;
                rigidbody.AddForce(Vector3.Normalize(directionVector) * 850);
                break;
            case PowerUpState.jump:
                powerUpState = PowerUpState.none;
                guiManager.powerUp = string.Empty;
                rigidbody.AddForce(Vector3.up * 450);
                break;
            case PowerUpState.antiRecoil:
                powerUpState = PowerUpState.none;
                guiManager.powerUp = string.Empty;
                // Bounciness is set back to 0.9 after 5 s rather than to the value it had before.
                gameObject.collider.material.bounciness = 0;
                yield return new WaitForSeconds(5);
                gameObject.collider.material.bounciness = 0.9f;
                break;
            case PowerUpState.bouncer:
                powerUpState = PowerUpState.none;
                guiManager.powerUp = string.Empty;
                // Drag is saved so it can be restored exactly after the 5 s window, while
                // bounceCombine goes back to Average.
                float tempDrag = rigidbody.drag;
                rigidbody.drag = 0.01f;
                gameObject.collider.material.bounceCombine = PhysicMaterialCombine.Maximum;
                yield return new WaitForSeconds(5);
                gameObject.collider.material.bounceCombine = PhysicMaterialCombine.Average;
                rigidbody.drag = tempDrag;
                break;
        }
    }
    
    /// <summary>
    /// Blocks steering for 0.55 s so a knockback force is not cancelled out by input right away.
    /// Control comes back only while gravity is on, so a ball that a finish, a laser or a respawn
    /// froze meanwhile stays still.
    /// </summary>
    public IEnumerator Disable()
    {
        canMove = false;
        yield return new WaitForSeconds(0.55f);
        canMove = rigidbody.useGravity;
    }
    
    public void Jump()
    {
        // Horizontal velocity is kept and vertical velocity replaced, so the jump height does not
        // depend on falling speed. The extra forward force grows with curSpeed: at speed 2 with
        // jumpDistX 1, the force is 2 times the flattened camera forward.
        canJump = false;
        audioManager.PlayAudio(9);
        Vector3 jumpVelocity = rigidbody.velocity;
        jumpVelocity.y = jumpDistY;
        rigidbody.velocity = jumpVelocity;
        camForward = new Vector3(Camera.main.transform.forward.x, 0, Camera.main.transform.forward.z);
        rigidbody.AddForce(camForward * curSpeed * jumpDistX);
    }

    public IEnumerator ReScale(Transform thisTransform, Vector3 scale, float time)
    {
        Vector3 startScale = thisTransform.localScale;
        // t advances by deltaTime/time each frame, so time 1.5 at 60 fps takes about 90 frames.
        // Lerp clamps t, so an overshoot on the last frame still ends exactly at the target scale.
        float rate = 1.0f / time;
        float t = 0;
        
        while (t < 1.0f)
        {
            t += Time.deltaTime * rate;
            thisTransform.localScale = Vector3.Lerp(startScale, scale, t);
            yield return null;
        }
    }
    
    public void ClearCheckpoint() 
    {   
        // With the flag cleared, Respawn falls back to startLocation even though checkpointPos
        // still holds a Transform.
        hasCheckpoint = false;
    }
    
    public IEnumerator ScaleProjection(Projector thisProjection, float scaleTo, float time)
    {
        float startValue = thisProjection.fieldOfView;
        float rate = 1.0f / time;
        float t = 0;
        
        while (t < 1.0f)
        {
            t += Time.deltaTime * rate;
            // For example, growing from 0.1 to 30 over 1.5 s gives about 15.05 at 0.75 s.
            thisProjection.fieldOfView = Mathf.Lerp(startValue, scaleTo, t);
            yield return null;
        }
    }
    
    /// <summary>
    /// Unity runs an IEnumerator OnTriggerEnter as a coroutine, so its waits delay only this
    /// trigger's handling. Each tag is tested separately.
    /// </summary>
    public IEnumerator OnTriggerEnter(Collider other)
    {
        if(other.tag == "Obstacle")
        {
            if(other.transform.name == "Mine")
            {
                audioManager.PlayAudio(10);
                // The push opposes the current direction of travel. Disable starts first so that
                // steering input cannot cancel the push at once.
                Vector3 forceVec = -rigidbody.velocity.normalized * 400;
                Instantiate(mineParticle, other.transform.position, other.transform.rotation);
                StartCoroutine(Disable());
                rigidbody.AddForce(forceVec, ForceMode.Acceleration);
                // The mine is switched off for 5 s through LevelManager rather than removed.
                StartCoroutine(levelManager.DisableObject(other.gameObject, 5.0f));
            }
            else if(other.transform.name == "LaserBeam")
            {
                audioManager.PlayAudio(6);
                canMove = false;
                cameraManager.DisableOrbit();
                rigidbody.velocity = new Vector3(0, 0, 0);
                rigidbody.useGravity = false;
                // The ball shrinks instantly and freezes in place, and the level restarts 2 s
                // later.
                transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                Instantiate(laserParticle, transform.position, transform.rotation);
                yield return new WaitForSeconds(2);
                StartCoroutine(levelManager.Restart());
            }
            else if(other.transform.name == "FanForce")
            {
                audioManager.PlayAudio(5);
                canMove = false;
                // Pushes against the fan's forward axis with input blocked for 0.5 s. Control
                // returns only if gravity is still on.
                rigidbody.AddForce(-other.transform.forward*300, ForceMode.Force);
                yield return new WaitForSeconds(0.5f);
                canMove = rigidbody.useGravity;
            }
            else if(other.name == "DoorButtonTriggerer")
            {
                // The sound plays only when Triggered reports true.
                if(other.GetComponent<DoorButton>().Triggered())
                    audioManager.PlayAudio(4);
            }
            else if(other.name == "ColliderBack" || other.name == "ColliderFront")
            {
                StartCoroutine(Disable());
                audioManager.PlayAudio(2);
                // VelocityChange ignores mass, adding 5 units/s backward along the collider's
                // right axis and 25 upward.
                rigidbody.AddForce(-other.transform.right * 5, ForceMode.VelocityChange);
                rigidbody.AddForce(other.transform.up * 25, ForceMode.VelocityChange);
            }
        }
        
        if(other.tag == "PowerUp")
        {
            // This sound plays for every PowerUp-tagged object, including names that match no
            // branch below.
            audioManager.PlayAudio(11);
            if(other.transform.name == "TimeModifier")
            {
                // Hidden directly rather than through DisableObject, and no powerUpState is set
                // because its effect starts immediately.
                other.gameObject.SetActive(false);
                StartCoroutine(timeManager.TimeModifier());
            }
            else if(other.transform.name == "ExtraSpeed")
            {
                powerUpState = PowerUpState.speed;
                StartCoroutine(levelManager.DisableObject(other.gameObject, 10.0f));
                guiManager.powerUp = "Speed";
            }
            else if(other.transform.name == "ExtraJump")
            {
                powerUpState = PowerUpState.jump;
                StartCoroutine(levelManager.DisableObject(other.gameObject, 10.0f));
                guiManager.powerUp = "Jump";
            }
            else if(other.transform.name == "AntiRecoil")
            {
                powerUpState = PowerUpState.antiRecoil;
                StartCoroutine(levelManager.DisableObject(other.gameObject, 10.0f));
                guiManager.powerUp = "Recoil";
            }
            else if(other.transform.name == "Bouncer")
            {
                powerUpState = PowerUpState.bouncer;
                StartCoroutine(levelManager.DisableObject(other.gameObject, 10.0f));
                guiManager.powerUp = "Bounce";
            }
        }
        
        if(other.tag == "Coin")
        {
            levelManager.CoinCollected();
            // Counted both by LevelManager and in score1, which Respawn resets to zero.
            score1++;
            audioManager.PlayAudio(3);
            other.gameObject.SetActive(false);
        }
        
        if(other.tag == "Checkpoint")
        {
            checkpointPos = other.transform;
            Checkpoint checkpoint = other.GetComponent<Checkpoint>();
            cameraManager.SetCheckpoint(checkpoint.newCamX, checkpoint.newCamY);
            // The checkpoint banner shows only while the player can move, but the camera and
            // respawn point update either way.
            if(canMove)
                StartCoroutine(guiManager.DrawCheckpoint());
            hasCheckpoint = true;
        }
        
        if(other.tag == "CamCollider")
        {
            audioManager.PlayAudio(8);
            cameraManager.SwitchToLookAt();
        }
        
        if(other.tag == "OceanCollider")
        {
            // Falling into the ocean restarts the level 1 s later.
            yield return new WaitForSeconds(1);
            StartCoroutine(levelManager.Restart());
        }
        
        if(other.tag == "Finish")
        {
            // If the level cannot be finished yet, the coroutine ends here with nothing changed.
            // This is safe only because this check is the last one in the method.
            if(!levelManager.CanFinish())
                yield break;
            timeManager.PauseCounting();
            cameraManager.Finish();
            guiManager.InFinish();
            canMove = false;
            rigidbody.useGravity = false;
            rigidbody.velocity = new Vector3(0, 0, 0);
            yield return new WaitForSeconds(2.5f);
            // After a 2.5 s pause, the ball and shadow shrink for 1.5 s. The ball is then hidden
            // and LevelManager is told the level is done.
            StartCoroutine(ReScale(transform, new Vector3(0.01f, 0.01f, 0.01f), 1.5f));
            StartCoroutine(ScaleProjection(shadowProjector, 0.1f, 1.5f));
            yield return new WaitForSeconds(1.5f);
            renderer.enabled = false;
            levelManager.Finished();
        }
    }
}

public enum PowerUpState
{
    /// <summary>
    /// FixedUpdate ignores the Activate input while the state is none.
    /// </summary>
    none,
    speed,
    jump,
    antiRecoil,
    bouncer
}
