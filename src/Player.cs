/*
 * Reads the Move action each frame and steers the child Airplane, overriding the input beyond the
 * 45 unit bounds to turn the plane back inward. In LateUpdate it moves the camera with the plane
 * and keeps a trail of points while the plane is inside the playfield. Leaving the playfield
 * closes the trail on the border and hands it to Playfield.AddToPlayfield, which reshapes the
 * field. GameManager tests enemies against the same trail through DoesLineCrossTrail. After
 * TriggerCrash both updates stop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

[RequireComponent(typeof(PlayerInput))]
public class Player : MonoBehaviour
{
	public Transform CameraTransform;

	private PlayerInput _playerInput;
	private InputAction _moveInputAction;

	private Airplane _airplane;

	private LineRenderer _lineRenderer;

	private List<Vector3> _trailPoints = new List<Vector3>();

	private Vector3 _lastRegisteredPoint;
	private Vector3 _lastOutsidePoint;

	
	private Vector3 _lastFramePos;

	private bool _currentlyInsideOfPlayfield;

	private bool _crashed;

	private void Awake()
	{
		_playerInput = GetComponent<PlayerInput>();
		_moveInputAction = _playerInput.currentActionMap.FindAction("Move", false);

		_airplane = GetComponentInChildren<Airplane>();

		_lineRenderer = GetComponentInChildren<LineRenderer>();
	}


	void Update()
	{
		if (_crashed)
			return;
		
		var movement = _moveInputAction.ReadValue<Vector2>();
		Vector3 planePos = _airplane.transform.position;
		// Past 45 on an axis, the test direction points back inward on that axis; for example, x =
		// 50, z = 0 gives (-1, 0, 0). While the nose is more than 1 degree off that direction, it
		// replaces the input.
		if (Mathf.Abs(planePos.x) > 45 || Mathf.Abs(planePos.z) > 45)
		{
			Vector3 testangle = Vector3.zero;

			if (planePos.x > 45)
			{
				testangle.x = -1;
			}

			if (planePos.x < -45)
			{
				testangle.x = 1;
			}

			if (planePos.z > 45)
			{
				testangle.z = -1;
			}

			if (planePos.z < -45)
			{
				testangle.z = 1;
			}
			
			Vector3 forward = _airplane.transform.forward;
			float angle = Vector3.SignedAngle(testangle, forward, Vector3.up);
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
		}
		_airplane.SetTargetMovement(movement);
	}

	private void CalculateCameraPos(Vector3 airplanePos)
	{
		Vector3 camPos = CameraTransform.position;

		// The camera tracks the plane on x and z but stops at plus or minus 32; its height is left
		// unchanged.
		camPos.x = Mathf.Clamp(airplanePos.x, -32, 32);
		camPos.z = Mathf.Clamp(airplanePos.z, -32, 32);
		
		CameraTransform.position = camPos;
	}

	private void LateUpdate()
	{
		if (_crashed)
			return;
		
		Vector3 pos = _airplane.transform.position;

		CalculateCameraPos(pos);

		// This flag starts false, so the first frame inside goes through the entering branch
		// below.
		if (_currentlyInsideOfPlayfield)
		{
			if (Playfield.Instance.IsPointInside(pos))
			{
				// If the last frame's movement crosses an older segment, the trail is cut back to
				// that segment's first point, dropping the loop. The newest two segments are ignored.
				int index = GetIntersectingIndex(_lastFramePos, pos);
				if (index != -1)
				{
					// RemoveRange keeps points 0 to index; for example, index 2 of 10 points
					// removes 7 and leaves 3. The registered point is then reset to the new last
					// point, with y set to 0.
					if (index < _trailPoints.Count - 2)
					{
						_trailPoints.RemoveRange(index + 1, _trailPoints.Count - index - 1);
						// positionCount is one more than the point count, so the last slot can
						// hold the live plane position set below.
						_lineRenderer.positionCount = _trailPoints.Count + 1;
						_lineRenderer.SetPositions(_trailPoints.ToArray());
						
						var vec = new Vector2(_trailPoints[_trailPoints.Count - 1].x, _trailPoints[_trailPoints.Count - 1].z);
						_lastRegisteredPoint = new Vector3(vec.x, 0, vec.y);
					}
				}

				// A new point is stored only after the plane has moved more than 0.5 units from
				// the last one (a squared distance of 0.25).
				if ((pos - _lastRegisteredPoint).sqrMagnitude > 0.25f)
				{
					_trailPoints.Add(pos);
					_lineRenderer.positionCount = _trailPoints.Count + 1;
					_lineRenderer.SetPositions(_trailPoints.ToArray());
					_lastRegisteredPoint = pos;
				}

				if (_lineRenderer.positionCount == _trailPoints.Count + 1)
				{
					_lineRenderer.SetPosition(_trailPoints.Count, pos);
				}
			}
			else
			{
				// Leaving closes the trail on the nearest border point, merges it into the
				// playfield and starts an empty trail.
				_trailPoints.Add(Playfield.Instance.GetClosestPoint(pos));
				Playfield.Instance.AddToPlayfield(_trailPoints);

				_trailPoints.Clear();
				_lineRenderer.positionCount = 0;

				_currentlyInsideOfPlayfield = false;
			}
		}
		else
		{
			if (Playfield.Instance.IsPointInside(pos))
			{
				// Entering starts a new trail at the border point nearest the last position seen
				// outside.
				_trailPoints.Add(Playfield.Instance.GetClosestPoint(_lastOutsidePoint));
				
				_lastRegisteredPoint = pos;
				_currentlyInsideOfPlayfield = true;
			}
			else
			{
				_lastOutsidePoint = pos;
			}
		}
	

		// Kept for the next frame's crossing test against the trail.
		_lastFramePos = pos;
	}

	public void TriggerCrash()
	{
		_airplane.TriggerCrash();
		_crashed = true;
	}


	public bool DoesLineCrossTrail(Vector3 start, Vector3 end)
	{
		return GetIntersectingIndex(start, end) != -1;
	}

	
	#region Intersection stuff

	/// <summary>
	/// Returns the index of the first trail segment that start to end crosses on the xz plane, or
	/// -1. A trail with fewer than 3 points never reports a crossing.
	/// </summary>
	private int GetIntersectingIndex(Vector3 start, Vector3 end)
	{
		if (_trailPoints.Count < 3)
		{
			return -1;
		}
		
		Vector2 a = new Vector2(start.x, start.z);
		Vector2 b = new Vector2(end.x, end.z);
		
		for (int i = 0; i < _trailPoints.Count - 1; i++)
		{
			Vector2 c = new Vector2(_trailPoints[i].x, _trailPoints[i].z);
			Vector2 d = new Vector2(_trailPoints[i + 1].x, _trailPoints[i + 1].z);
			if (FasterLineSegmentIntersection(a, b, c, d))
			{
				return i;
			}
		}

		return -1;
	}
	
	
	
	/// <summary>
	/// Parametric segment test: the segments cross when both numerators uA and uB lie between 0 and
	/// denom, which means both line parameters are in [0, 1]. Parallel or collinear segments (denom
	/// 0) count as not crossing.
	/// </summary>
	private bool FasterLineSegmentIntersection(Vector2 line1point1, Vector2 line1point2, Vector2 line2point1,
		Vector2 line2point2)
	{
		Vector2 line1Delta = line1point2 - line1point1;
		// line2Delta points from the second segment's end back to its start, which sets the sign
		// convention of denom, uA and uB.
		Vector2 line2Delta = line2point1 - line2point2;

		Vector2 lineDeltaStart = line1point1 - line2point1;
		float denom = ((line1Delta.y * line2Delta.x) - (line1Delta.x * line2Delta.y));
		
		float uA = ((line2Delta.y * lineDeltaStart.x) - (line2Delta.x * lineDeltaStart.y));
		float uB = ((line1Delta.x * lineDeltaStart.y) - (line1Delta.y * lineDeltaStart.x));
		
		if (denom == 0)
		{
			return false;
		}


		if (denom > 0)
		{
			if (uA < 0 || uA > denom || uB < 0 || uB > denom)
				return false;
		}
		else
		{
			if (uA > 0 || uA < denom || uB > 0 || uB < denom)
				return false;
		}
		
		return true;
	}
	
    #endregion
}
