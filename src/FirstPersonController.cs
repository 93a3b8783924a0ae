using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Utility;
using Random = UnityEngine.Random;

[RequireComponent(typeof (CharacterController))]
[RequireComponent(typeof (AudioSource))]
public class FirstPersonController : MonoBehaviour
{
    [SerializeField] public MouseLook m_MouseLook;
    [SerializeField] public float m_WalkSpeed;
    [SerializeField] public float m_RunSpeed;
    [SerializeField] private float m_JumpSpeed;

    [SerializeField] private bool m_IsWalking;
    [SerializeField] private float m_WallJumpSpeed;
    [SerializeField] [Range(0f, 1f)] private float m_RunstepLenghten;
    [SerializeField] private float m_StickToGroundForce;
    [SerializeField] private float m_GravityMultiplier;
    [SerializeField] private bool m_UseFovKick;
    [SerializeField] private bool m_UseHeadBob;
    [SerializeField] private float m_StepInterval;
    [SerializeField] private AudioClip[] m_FootstepSounds;
    [SerializeField] private AudioClip m_JumpSound;
    [SerializeField] private AudioClip m_LandSound;
    [SerializeField] private FOVKick m_FovKick = new FOVKick();
    [SerializeField] private CurveControlledBob m_HeadBob = new CurveControlledBob();
    [SerializeField] private LerpControlledBob m_JumpBob = new LerpControlledBob();

    [SerializeField] private const float m_MinWallJumpVerticalVelocity = -10f;

    private Camera m_Camera;
    private bool m_Jump;
    private float m_YRotation;
    private Vector3 m_MoveDir = Vector3.zero;
    private CharacterController m_CharacterController;
    private CollisionFlags m_CollisionFlags;
    private bool m_PreviouslyGrounded;
    private Vector3 m_OriginalCameraPosition;
    private float m_StepCycle;
    private float m_NextStep;
    private bool m_Jumping;
    private AudioSource m_AudioSource;
    Vector2 initialMouseSensitivity;
    private float lowestVerticalSpeed = 0;
    private float jumpVelocityDecay = .9f;
    private Vector2 m_Input;
    private float fallDazeBuffer = 20;
    // Use this for initialization

    void Start()
    {
        m_CharacterController = GetComponent<CharacterController>();
        m_Camera = Camera.main;
        m_OriginalCameraPosition = m_Camera.transform.localPosition;
        m_FovKick.Setup(m_Camera);
        m_HeadBob.Setup(m_Camera, m_StepInterval);
        m_StepCycle = 0f;
        m_NextStep = m_StepCycle / 2f;
        m_Jumping = false;
        m_AudioSource = GetComponent<AudioSource>();
        m_MouseLook.Init(transform, m_Camera.transform);
        initialMouseSensitivity = new Vector2(m_MouseLook.XSensitivity, m_MouseLook.YSensitivity);
        motionBlur = m_Camera.GetComponent<MotionBlur>();
        playerAnimEvents = transform.FindChild("Camera/PolyHero").GetComponent<PlayerAnimationEvents>();
    }
    PlayerAnimationEvents playerAnimEvents;
    MotionBlur motionBlur;

    
    // Update is called once per frame
    void Update()
    {
       
        if (motionBlur.enabled)
        {
           
            motionBlur.blurAmount = Mathf.Lerp(motionBlur.blurAmount, 0, .01f);
        }
        else if(!motionBlur.enabled && !playerAnimEvents.zooming)
        {
            motionBlur.blurAmount = 0;
            m_MouseLook.XSensitivity = initialMouseSensitivity.x;
            m_MouseLook.YSensitivity = initialMouseSensitivity.y;
        }

        float yVel = m_CharacterController.velocity.y;
        if (yVel < lowestVerticalSpeed)
        {
            lowestVerticalSpeed = m_CharacterController.velocity.y;
        }

        RotateView();

        if (Application.isMobilePlatform)
        {
            m_Jump = m_Jump || MobileControl.getButtonInput("Jump");
            if (m_Jump)
                MobileControl.unsetJump();
        }else
        {
            m_Jump = m_Jump || Input.GetKeyDown(KeyCode.Space);
        }
        if (!m_PreviouslyGrounded && m_CharacterController.isGrounded)
        {
            dazePlayer(false);
            StartCoroutine(m_JumpBob.DoBobCycle());
            PlayLandingSound();
            m_MoveDir.y = 0f;
            m_Jumping = false;
        }
        if (!m_CharacterController.isGrounded && !m_Jumping && m_PreviouslyGrounded)
        {
            m_MoveDir.y = 0f;
        }

        m_PreviouslyGrounded = m_CharacterController.isGrounded;
    }

    public void dazePlayer(bool externalCause)
    {
        float vel = lowestVerticalSpeed;
        if (vel < -fallDazeBuffer || externalCause)
        {
            if (externalCause)
            {
                vel = 50f;
            }
            m_MouseLook.XSensitivity /= 3f;
            m_MouseLook.YSensitivity /= 3f;
            m_WalkSpeed /= 3f;
            m_RunSpeed /= 3f;
            m_JumpSpeed /= 3f;
            m_WallJumpSpeed /= 3f;
            motionBlur.enabled = true;
            motionBlur.blurAmount = Mathf.Abs(vel / 50f) * 3;
            Invoke("undazePlayer", motionBlur.blurAmount);
        }
        lowestVerticalSpeed = 0;
    }

    private void undazePlayer()
    {
        m_WalkSpeed *= 3f;
        m_RunSpeed *= 3f;
        m_JumpSpeed *= 3f;
        m_WallJumpSpeed *= 3f;
        motionBlur.enabled = false;
    }

    private void PlayLandingSound()
    {
        m_AudioSource.clip = m_LandSound;
        m_AudioSource.Play();
        m_NextStep = m_StepCycle + .5f;
    }
    private Vector3 legsHalfExtends = new Vector3(.2f,1.75f,.2f);
    private void FixedUpdate()
    {
        float speed;
        GetInput(out speed);
        // always move along the camera forward as it is the direction that it being aimed at
        Vector3 desiredMove = transform.forward * m_Input.y + transform.right * m_Input.x;

        // get a normal for the surface that is being touched to move along it

        if (m_CharacterController.isGrounded)
        {
            RaycastHit hitInfo;
            Physics.SphereCast(transform.position, m_CharacterController.radius, Vector3.down, out hitInfo,
                         m_CharacterController.height, Physics.AllLayers, QueryTriggerInteraction.Ignore);
            desiredMove = Vector3.ProjectOnPlane(desiredMove, hitInfo.normal).normalized;

            m_MoveDir.x = desiredMove.x * speed;
            m_MoveDir.z = desiredMove.z * speed;
            m_MoveDir.y = -m_StickToGroundForce;

            if (m_Jump)
            {
                m_MoveDir.y = m_JumpSpeed;
                PlayJumpSound();
                m_Jump = false;
                m_Jumping = true;
            }
        }
        else
        {
            m_MoveDir += Physics.gravity * m_GravityMultiplier * Time.fixedDeltaTime;
        }

        RaycastHit octalBoxHit = Utility.findClosestWallOctalBox(transform, legsHalfExtends, 1 << 11, 1);
        if (octalBoxHit.distance > 0 && m_MoveDir.y > m_MinWallJumpVerticalVelocity && m_Jump)
        {

            Vector3 flatNormal = octalBoxHit.normal;
            Vector3 sideJumpDirection = Vector3.Cross(flatNormal, Vector3.up);

            float sideJumpSpeed = Vector3.Dot(m_CharacterController.velocity, sideJumpDirection) * jumpVelocityDecay;

            m_MoveDir = flatNormal * m_WallJumpSpeed + sideJumpDirection * sideJumpSpeed;

            m_MoveDir.y = m_JumpSpeed;

            PlayJumpSound();
            m_Jump = false;
        }
        m_Jump = false;

        m_CollisionFlags = m_CharacterController.Move(m_MoveDir * Time.fixedDeltaTime);

        ProgressStepCycle(speed);
        UpdateCameraPosition(speed);

        m_MouseLook.UpdateCursorLock();
    }


    void OnDrawGizmos()
    {
        Gizmos.DrawCube(transform.position, legsHalfExtends);
    }
    


    private void PlayJumpSound()
    {
        m_AudioSource.clip = m_JumpSound;
        m_AudioSource.Play();
    }


    private void ProgressStepCycle(float speed)
    {
        if (m_CharacterController.velocity.sqrMagnitude > 0 && (m_Input.x != 0 || m_Input.y != 0))
        {
            if (Application.isMobilePlatform)
            {
                m_StepCycle += (m_CharacterController.velocity.magnitude + (speed*(!MobileControl.getRun() ? 1f : m_RunstepLenghten)))*
                                Time.fixedDeltaTime;
            }else
            {
                m_StepCycle += (m_CharacterController.velocity.magnitude + (speed*(m_IsWalking ? 1f : m_RunstepLenghten)))*
                                Time.fixedDeltaTime;
            }
        }

        if (!(m_StepCycle > m_NextStep))
        {
            return;
        }

        m_NextStep = m_StepCycle + m_StepInterval;

        PlayFootStepAudio();
    }


    private void PlayFootStepAudio()
    {
        if (!m_CharacterController.isGrounded)
        {
            return;
        }
        // pick & play a random footstep sound from the array,
        // excluding sound at index 0
        int n = Random.Range(1, m_FootstepSounds.Length);
        m_AudioSource.clip = m_FootstepSounds[n];
        m_AudioSource.PlayOneShot(m_AudioSource.clip);
        // move picked sound to index 0 so it's not picked next time
        m_FootstepSounds[n] = m_FootstepSounds[0];
        m_FootstepSounds[0] = m_AudioSource.clip;
    }


    private void UpdateCameraPosition(float speed)
    {
        if (!m_UseHeadBob)
        {
            return;
        }
        Vector3 newCameraPosition;
        if (m_CharacterController.velocity.magnitude > 0 && m_CharacterController.isGrounded)
        {
            if (Application.isMobilePlatform)
            {
                m_Camera.transform.localPosition =
                    m_HeadBob.DoHeadBob(m_CharacterController.velocity.magnitude +
                                        (speed*(!MobileControl.getRun() ? 1f : m_RunstepLenghten)));
            }else
            {
                m_Camera.transform.localPosition =
                    m_HeadBob.DoHeadBob(m_CharacterController.velocity.magnitude +
                                        (speed*(m_IsWalking ? 1f : m_RunstepLenghten)));
            }
            newCameraPosition = m_Camera.transform.localPosition;
            newCameraPosition.y = m_Camera.transform.localPosition.y - m_JumpBob.Offset();
        }
        else
        {
            newCameraPosition = m_Camera.transform.localPosition;
            newCameraPosition.y = m_OriginalCameraPosition.y - m_JumpBob.Offset();
        }
        m_Camera.transform.localPosition = newCameraPosition;
    }


    private void GetInput(out float speed)
    {
        // Read input
        float horizontal = Application.isMobilePlatform ? MobileControl.getTransAxis("Horizontal") : CrossPlatformInputManager.GetAxis("Horizontal");
        float vertical = Application.isMobilePlatform ? MobileControl.getTransAxis("Vertical") : CrossPlatformInputManager.GetAxis("Vertical");

        m_IsWalking = !Input.GetKey(KeyCode.LeftShift);
        if (Application.isMobilePlatform)
        {
            speed = MobileControl.getRun() ? m_RunSpeed : m_WalkSpeed;
        }else
        {
            #if !MOBILE_INPUT
            // On standalone builds, walk/run speed is modified by a key press.
            // keep track of whether or not the character is walking or running
                speed = m_IsWalking? m_WalkSpeed : m_RunSpeed;
            #else
                speed = m_RunSpeed;
            #endif
        }

        m_Input = new Vector2(horizontal, vertical);

        // normalize input if it exceeds 1 in combined length:
        if (m_Input.sqrMagnitude > 1)
        {
            m_Input.Normalize();
        }

        
    }


    private void RotateView()
    {
        m_MouseLook.LookRotation(transform, m_Camera.transform);
    }


    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        Rigidbody body = hit.collider.attachedRigidbody;
        //dont move the rigidbody if the character is on top of it
        if (m_CollisionFlags == CollisionFlags.Below)
        {
            return;
        }

        if (body == null || body.isKinematic)
        {
            return;
        }
        body.AddForceAtPosition(m_CharacterController.velocity*0.1f, hit.point, ForceMode.Impulse);
    }

}
