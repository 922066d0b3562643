/*
 * Holds the playable area as a closed polygon on the xz plane, starting as a square of half-width
 * PlayfieldSize. The polygon is mirrored into a PolygonCollider2D, which serves point tests,
 * nearest-border queries and the displayed mesh. Awake sets the static Instance that other
 * components call. AddToPlayfield splices in a path whose ends touch the border. It finds the
 * border edges the two ends lie on, keeps one side of the border between them and replaces the
 * other side with the path, then rebuilds the collider and the mesh.
 */
using System.Collections.Generic;
using UnityEngine;

public class Playfield : MonoBehaviour
{
	private static Playfield _instance;

	public static Playfield Instance => _instance;

	public float PlayfieldSize = 45;


	public MeshFilter MeshObject;

	private Mesh _mesh;

	List<Vector2> _border = new List<Vector2>();

	public PolygonCollider2D Collider;

	private void Awake()
	{
		// A static reference is null until this Awake has run.
		_instance = this;

		_mesh = new Mesh();

		MeshObject.mesh = _mesh;



		_border.Add(new Vector2(-PlayfieldSize, -PlayfieldSize));
		_border.Add(new Vector2(PlayfieldSize, -PlayfieldSize));
		_border.Add(new Vector2(PlayfieldSize, PlayfieldSize));
		_border.Add(new Vector2(-PlayfieldSize, PlayfieldSize));
		// The first corner is repeated to close the ring, so the square holds five points.
		_border.Add(new Vector2(-PlayfieldSize, -PlayfieldSize));

		Collider.points = _border.ToArray();
		MeshObject.mesh = Collider.CreateMesh(false, false);
	

		
	}

	public bool IsPointInside(Vector3 point)
	{
	
		// World x and z map to the collider's 2D x and y.
		return Collider.OverlapPoint(new Vector2(point.x,point.z));
	}

	public Vector3 GetClosestPoint(Vector3 point)
	{
		Vector2 vec = Collider.ClosestPoint(new Vector2(point.x,point.z));
		
		// The result is put back on the xz plane with y = 0.
		return new Vector3(vec.x, 0, vec.y);
	}

	public void AddToPlayfield(List<Vector3> path)
	{
		// Paths of fewer than three points are ignored.
		if (path.Count < 3)
		{
			return;
		}
		
		int cutstart = -1;
		float startlength = 0;
		float highestRating = -1;
		
		int cutend = -1;
		float endLength = 0;
		float highestEndRating = -1;

		Vector2 start = new Vector2(path[0].x, path[0].z);
		Vector2 end = new Vector2(path[path.Count - 1].x, path[path.Count - 1].z);

		float fulllength = 0;
		
		for (int i = 0; i < _border.Count; i++)
		{
			Vector2 point = _border[i];
			Vector2 nextpoint = i == _border.Count - 1 ? _border[0] : _border[i+1];
			
			// fulllength is the running perimeter up to the far corner of edge i, so startlength
			// and endLength record arc positions along the border.
			fulllength += (point - nextpoint).magnitude;
			
			#region Start

			// Rates edge i by how straight the turn from corner to start to next corner is: a
			// start lying on the edge gives a dot of 1, and a start off the edge gives less.
			Vector2 dirToPath = (start - point).normalized;
			Vector2 dirFromPath = (nextpoint - start).normalized;
			if (dirToPath != Vector2.zero && dirFromPath != Vector2.zero)
			{
				float t = Vector2.Dot(dirToPath, dirFromPath);
				if (t > highestRating)
				{
					cutstart = i;
					startlength = fulllength;
					highestRating = t;
				}
			}
			else if (dirToPath == Vector2.zero)
			{
				// A start sitting exactly on a corner takes that corner's edge at full rating.
				cutstart = i;
				startlength = fulllength;
				highestRating = 1.0f;
			}
			
		    #endregion

			#region End

			Vector2 dirToPathEnd = (end - point).normalized;
			Vector2 dirFromPathEnd = (nextpoint - end).normalized;
			if (dirToPathEnd != Vector2.zero && dirFromPathEnd != Vector2.zero)
			{
				float t = Vector2.Dot(dirToPathEnd, dirFromPathEnd);
				if (t > highestEndRating)
				{
					// cutend is the index of the edge's far corner, one past the edge's start.
					cutend = i + 1;
					endLength = fulllength;
					highestEndRating = t;
				}
			}
			else
			{
				// An end that sits exactly on either corner of the edge takes this edge at full
				// rating.
				cutend = i + 1;
				endLength = fulllength;
				highestEndRating = 1.0f;
			}

			#endregion


		}

		// The cut is rejected unless both ends lie close to a border edge, with a dot of at least
		// 0.8.
		if (highestRating < 0.8f || highestEndRating < 0.8f || cutstart == -1 || cutend == -1)
		{
			Debug.LogWarning("cut was discarded. could not find indices");
			return;
		}


		bool reversePath = false;
		// When both ends share one edge, the path is reversed if its end is nearer the edge's
		// first corner, so that it runs in border order.
		if (cutstart == cutend - 1)
		{
			float lengthToStart = (_border[cutstart] - start).sqrMagnitude;
			if ((_border[cutstart] - end).sqrMagnitude < lengthToStart)
			{
				reversePath = true;
			}
		}

		// If the end lies on an earlier edge than the start, the indices and arc positions are
		// swapped and the path is reversed, so it runs forward along the border.
		if (cutstart >= cutend)
		{
			int tmp = cutstart;
			cutstart = cutend - 1;
			cutend = tmp + 1;

			reversePath = true;

			float tmp2 = startlength;
			startlength = endLength;
			endLength = tmp2;
		}

		if (reversePath)
		{
			path.Reverse();
		}

		List<Vector2> newBorder = new List<Vector2>(_border.Count);
		// If the arc between the ends is under half the perimeter, the corners between them are
		// replaced by the path. Otherwise the reversed path is followed only by the corners
		// between the ends. On the starting square, ends on edges 0 and 1 are 90 apart out of 360,
		// so the first branch runs.
		if (Mathf.Abs(endLength - startlength) < fulllength/2)
		{
			for (int i = 0; i <= cutstart; i++)
			{
				newBorder.Add(_border[i]);
			}

			for (int i = 0; i < path.Count; i++)
			{
				var vec = new Vector2(path[i].x, path[i].z);
				if (i == 0)
				{
					// The first path point is dropped if it lies within 0.1 of the last corner
					// kept.
					if ((vec - newBorder[newBorder.Count - 1]).magnitude < 0.1f)
					{
						Debug.Log("skipped first pathpoint!");
						continue;
					}
				}
				
				newBorder.Add(vec);
			}

			for (int i = cutend; i < _border.Count; i++)
			{
				if (i == 0)
				{
					if ((_border[i] - newBorder[newBorder.Count - 1]).magnitude < 0.1f)
					{
						Debug.Log("skipped inbetween pathpoint!");
						continue;
					}
				}


				newBorder.Add(_border[i]);
			}


		}
		else
		{
			path.Reverse();

			for (int i = 0; i < path.Count; i++)
			{
				newBorder.Add(new Vector2(path[i].x, path[i].z));
			}

			for (int i = cutstart + 1; i < cutend; i++)
			{
				if (i == 0)
				{
					if ((_border[i] - newBorder[newBorder.Count - 1]).magnitude < 0.1f)
					{
						Debug.Log("skipped inbetween pathpoint!");
						continue;
					}
				}

				newBorder.Add(_border[i]);
			}
		}

		// The new list replaces the border, and the collider and the mesh are rebuilt from it.
		_border = newBorder;
		
		Collider.points = _border.ToArray();
		MeshObject.mesh = Collider.CreateMesh(false, false);
	}
}
