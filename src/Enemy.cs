/*
 * Drives an AI plane. It picks a random flat heading and picks a new one whenever any of three
 * probe points ahead along that heading falls outside the playfield. It turns the child Airplane
 * toward the heading with the same angle-based rule Player uses near the edge. It records the
 * plane's position each frame so GameManager can test its last movement against the player's
 * trail. It crashes the plane once it has stayed outside the playfield longer than TimeToCrash.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{

    public float CheckForPlayfieldDistance = 10;

    public float TimeToCrash = 0.5f;
    
    private Airplane _airplane;

    private Vector3 _currentHeading;
    
    private float _crashTimer;

    private bool _crashed;

    public Vector3 LastFramePos { get; private set; } 
    public Vector3 CurrentFramePos { get; private set; }

    public bool Crashed => _crashed;

    private void Awake()
    {
        _airplane = GetComponentInChildren<Airplane>();

        // Rotating Vector3.right about the y axis by a random 0 to 359 degrees gives a random
        // heading in the horizontal plane.
        _currentHeading = Quaternion.Euler(0, Random.Range(0, 360), 0) * Vector3.right;
    }

    void Start()
    {
        CurrentFramePos = _airplane.transform.position;
        LastFramePos = CurrentFramePos;
    }

    void Update()
    {
        if (!_crashed)
        {
            var pos = _airplane.transform.position;
            
            Vector2 movement = new Vector2(0, 0);
            
            if (!(Playfield.Instance.IsPointInside(pos + (_currentHeading * (CheckForPlayfieldDistance * 0.25f))) && 
                  Playfield.Instance.IsPointInside(pos + (_currentHeading * (CheckForPlayfieldDistance * 0.5f))) &&
                  Playfield.Instance.IsPointInside(pos + (_currentHeading * (CheckForPlayfieldDistance)))))
            {
                _currentHeading = Quaternion.Euler(0, Random.Range(0, 360), 0) * Vector3.right;
            }
            
            Vector3 forward = _airplane.transform.forward;
            // Once the nose is more than 1 degree off the heading, the plane rolls to turn back,
            // with full input at a 60 degree error, and slows to 0.75 with the defaults; for
            // example, an angle of 30 gives x = -0.5.
            float angle = Vector3.SignedAngle(_currentHeading, forward, Vector3.up);
        
            if (angle < -1)
            {
                movement.x = Mathf.InverseLerp(0, -60, angle);
                movement.y = -0.5f;
            }
            else if(angle > 1)
            {
                movement.x = -Mathf.InverseLerp(0, 60, angle);
                movement.y = -0.5f;
            }
                
            _airplane.SetTargetMovement(movement);

            LastFramePos = CurrentFramePos;
            CurrentFramePos = pos; 

            if (!Playfield.Instance.IsPointInside(pos))
            {
                _crashTimer += Time.deltaTime;

                // The timer resets on every frame spent inside, so only a continuous stretch
                // outside counts toward the crash.
                if (_crashTimer > TimeToCrash)
                {
                    _airplane.TriggerCrash();
                    _crashed = true;
                    Debug.Log("enemy has crashed");
                }
            }
            else
            {
                _crashTimer = 0;
            }
        }
    }
}
