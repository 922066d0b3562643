/*
 * Flies a plane from steering input and plays out its crash. SetTargetMovement stores a target
 * speed and roll. Update eases the current speed toward that target at a fixed rate, smooths the
 * roll, yaws the transform in proportion to the roll and moves along a heading that lags behind
 * the nose. Four looping audio sources are mixed each frame from current speed and roll.
 * TriggerCrash turns heading and speed into a crash velocity and fades the loops out. From then on
 * Update runs a falling, spinning motion until the plane settles on the sea.
 */
using UnityEngine;

public class Airplane : MonoBehaviour
{
    public float NormalSpeed = 1;
    public float MaxSpeed = 2;
    public float SlowSpeed = 0.5f;
    
    public float Acceleration = 1;

    public float RollDamping = 200;

    public float TurningSpeed = 50;

    public float VelocityDirectionDamping = 5; 
    
    #region AudioSources
    public AudioSource PlaneLoop;
    public AudioSource FastPlaneLoop;
    public AudioSource SlowPlaneLoop; 
    public AudioSource RollLoop;
    
    public AudioSource CrashSound;
    public AudioSource CrashDownSound;
    private bool _crashDownSoundTriggered;

    #endregion
    
    private float _targetSpeed = 1;
    private float _currentSpeed = 1;

    /// <summary>
    /// Direction of travel; it trails transform.forward, so the plane slides a little through
    /// turns.
    /// </summary>
    private Vector3 _currentHeading = Vector3.forward;
    
    private float _targetRoll = 0;
    private float _currentRoll = 0;
    /// <summary>
    /// Velocity state owned by Mathf.SmoothDamp; it must persist between frames for the damping to
    /// work.
    /// </summary>
    private float _currentRollDampVelocity = 0;
    
    
    private bool _crashTriggered = false;
    private Vector3 _crashVelocity;
    private float _crashRollAngle = 0;
    private bool _crashFinished = false;

    private Vector3 _startPos;
    private Quaternion _startOrient;

    private void Awake()
    {
        _startPos = transform.localPosition;
        _startOrient = transform.localRotation;

        // Each loop starts at a random offset in its clip, so several instances of this component
        // do not play the same clips in step.
        PlaneLoop.time = Random.Range(0, PlaneLoop.clip.length);
        FastPlaneLoop.time = Random.Range(0, FastPlaneLoop.clip.length);
        SlowPlaneLoop.time = Random.Range(0, SlowPlaneLoop.clip.length);
        RollLoop.time = Random.Range(0, RollLoop.clip.length);
    }

    public void SetTargetMovement(Vector2 movement)
    {
        // Positive y blends from NormalSpeed toward MaxSpeed and negative y toward SlowSpeed; with
        // the defaults, y = 0.5 gives 1.5 and y = -0.5 gives 0.75.
        if (movement.y > 0)
        {
            _targetSpeed = Mathf.Lerp(NormalSpeed, MaxSpeed, movement.y);
        }
        else if (movement.y < 0)
        {
            _targetSpeed = Mathf.Lerp(NormalSpeed, SlowSpeed, -movement.y);
        }
        else
        {
            _targetSpeed = NormalSpeed;
        }
        // The target roll is the negated horizontal input, so x = 1 gives a target roll of -1.
        _targetRoll = -movement.x;
    }

    public void TriggerCrash()
    {
        // Only the first call has effect; later calls return before replaying the sound or
        // restarting the fades.
        if (_crashTriggered)
            return;

        _crashTriggered = true;
        // The plane's momentum at the moment of impact becomes the starting crash velocity.
        _crashVelocity = _currentHeading * _currentSpeed;
        
        CrashSound.Play();
        // Each fade runs at speed 1 toward 0, so a loop at full volume goes silent in about one
        // second.
        StartCoroutine(FadeAudioSource.StartFade(PlaneLoop, 1, 0));
        StartCoroutine(FadeAudioSource.StartFade(FastPlaneLoop, 1, 0));
        StartCoroutine(FadeAudioSource.StartFade(SlowPlaneLoop, 1, 0));
        StartCoroutine(FadeAudioSource.StartFade(RollLoop, 1, 0));

    }


    void Update()
    {
        if (!_crashTriggered)
        {
            // Speed changes linearly by Acceleration per second and is clamped, so it never
            // overshoots the target.
            if (_currentSpeed < _targetSpeed)
            {
                _currentSpeed += Acceleration * Time.deltaTime;

                if (_currentSpeed > _targetSpeed)
                {
                    _currentSpeed = _targetSpeed;
                }
            }
            else if (_currentSpeed > _targetSpeed)
            {
                _currentSpeed -= Acceleration * Time.deltaTime;

                if (_currentSpeed < _targetSpeed)
                {
                    _currentSpeed = _targetSpeed;
                }
            }

            // SmoothDamp's smoothTime here is RollDamping * deltaTime; at 60 fps with the default
            // of 200 that is about 3.3 seconds.
            _currentRoll = Mathf.SmoothDamp(_currentRoll, _targetRoll, ref _currentRollDampVelocity, RollDamping * Time.deltaTime);

            var euler = transform.eulerAngles;
            // The bank angle is the roll scaled by 70 degrees, and yaw changes by TurningSpeed
            // degrees per second per unit of roll: with the defaults, a roll of -1 yaws at +50
            // degrees per second.
            euler.z = _currentRoll * 70;
            euler.y -= _currentRoll * TurningSpeed * Time.deltaTime;
            transform.eulerAngles = euler;

            // Each frame the heading closes about VelocityDirectionDamping * deltaTime of its gap
            // to the nose direction.
            _currentHeading = Vector3.Lerp(_currentHeading, transform.forward, VelocityDirectionDamping * Time.deltaTime);
            transform.position += _currentHeading * (_currentSpeed * Time.deltaTime);

            #region Audio

            float t = 0;
            // Above NormalSpeed the main loop crossfades into the fast loop and its pitch rises to
            // 1.4 at MaxSpeed.
            if (_currentSpeed > NormalSpeed)
            {
                t = Mathf.InverseLerp(NormalSpeed, MaxSpeed, _currentSpeed);
                SlowPlaneLoop.volume = 0;
                PlaneLoop.volume = 1 - t;
                PlaneLoop.pitch = 1 + t * 0.4f;
                FastPlaneLoop.volume = t;
            }
            else if (_currentSpeed < NormalSpeed)
            {
                // Here t runs from 0 at NormalSpeed to 1 at SlowSpeed.
                t = Mathf.InverseLerp(NormalSpeed, SlowSpeed, _currentSpeed);
                // As speed drops toward SlowSpeed the slow loop fades in, and the main loop falls
                // to half volume and 0.9 pitch.
                SlowPlaneLoop.volume = t;
                PlaneLoop.volume = 0.5f + ((1-t)*0.5f);
                PlaneLoop.pitch = 1 - t * 0.1f;
                FastPlaneLoop.volume = 0;
            }
            else
            {
                SlowPlaneLoop.volume = 0;
                PlaneLoop.volume = 1;
                PlaneLoop.pitch = 1;
                FastPlaneLoop.volume = 0;
            }

            
            // The magnitude of the current roll drives the roll loop's volume directly.
            RollLoop.volume = Mathf.Abs(_currentRoll);
            

            #endregion

        }
        else
        {
            if (!_crashFinished)
            {
                // Below y = -4.5 the plane counts as being in the sea.
                bool hitSea = transform.position.y < -4.5f;

                if (!hitSea)
                {
                    // In the air the velocity decays at a rate of 0.5 per second, while gravity
                    // adds 4 units per second downward.
                    _crashVelocity -= (_crashVelocity * (0.5f * Time.deltaTime));
                    _crashVelocity.y -= 4 * Time.deltaTime;
                }
                else
                {
                    if (!_crashDownSoundTriggered)
                    {
                        _crashDownSoundTriggered = true;
                        CrashDownSound.Play();
                    }
                    // On the water vertical motion stops and horizontal drift decays faster, at a
                    // rate of 1.5. Once the squared speed falls below 0.1, the crash is finished
                    // and updates stop.
                    _crashVelocity.y = 0;    
                    _crashVelocity -= (_crashVelocity * (1.5f * Time.deltaTime));

                    if (_crashVelocity.sqrMagnitude < 0.1f)
                    {
                        _crashFinished = true;
                    }    
                }


                transform.position += _crashVelocity * Time.deltaTime;
                
                transform.forward = Vector3.Lerp(transform.forward, _crashVelocity.normalized, Time.deltaTime * 5f);

                if (!hitSea)
                {
                    // The roll angle grows by 360 degrees per second in the air and by 90 on the
                    // sea, and its running total is passed to Rotate each frame.
                    _crashRollAngle += 360 * Time.deltaTime;
                }
                else
                {
                    _crashRollAngle += 90 * Time.deltaTime;
                }
                    
                transform.Rotate(Vector3.forward, _crashRollAngle);
            }
        }
    }
}
