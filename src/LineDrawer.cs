/*
 * Turns a held press on the pathfinding surface into a waypoint route for the player and draws it
 * with a LineRenderer. While the press is held, GetPath samples raycast hits into tPath and
 * UpdateDrawPath redraws the live line. GetFinalPath is restarted as a coroutine that promotes the
 * newest sample into Path, routes blocked segments through the Seeker and thins the result.
 * PathComplete and PathError end each wait through the SearchingPath and SearchFailed flags. On
 * release a final rebuild runs, LateUpdate's hold timers restore time scale, and the camera
 * returns to the player.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using AstarClasses;
using AstarProcess;

using UnityEngine;

public class LineDrawer : MonoBehaviour
{
	// Fields
	
	#region Fields
	
	//Private
	
	private float adp = 0;
	private float adl = 0;
	
	/// <summary>
	/// Frame countdowns run by LateUpdate: HoldTimerSlow starts at 4 on a press and HoldTimerFast
	/// at 2 on a release. A release also zeroes HoldTimerSlow, so a quick tap never slows time.
	/// </summary>
	private int HoldTimerFast = 0;
	private int HoldTimerSlow = 0;
	
	private float lockThreshold = 3f;
	
	private LineRenderer lineRenderer;
	
	private Camera thisCamera;
	
	//Public
	
	[HideInInspector]
	public Transform CamTarget;
	
	public List<Vector3> Path = new List<Vector3>();
	
	public bool isDrawing = false;
	
	//Pathfinding
	
	private Seeker PathSeeker;
	
	private IEnumerable<Vector3> CalculatedPath;
	
	private List<Vector3> tPath = new List<Vector3>();
	
	private List<Vector3> vPath = new List<Vector3>();
	
	/// <summary>
	/// Last surface hit. It is not reset on a press, so a new stroke's first hit is measured from
	/// where the previous stroke ended.
	/// </summary>
	private Vector3 lastPos = (Vector3.one * float.MaxValue);
	
	/// <summary>
	/// GetFinalPath sets this before each segment and yields until PathComplete or PathError clears
	/// it; SearchFailed then says whether CalculatedPath should be used.
	/// </summary>
	private bool SearchingPath = false;
	
	private bool SearchFailed = false;
	
	//Misc
	
	List<GameObject> DebugCubes = new List<GameObject>();
	
	private float delay;
	
	#endregion

	private void Awake()
	{
		//Get Bottomst
		
		buttomx = Screen.width/2f;
		buttomy = Screen.height/5.3f;
		
		//Camera
		
		thisCamera = Camera.main;
		
		CamTarget = ((GameObject)Instantiate(Resources.Load("Effects/TargetPrefab"))).transform;
		CamTarget.renderer.enabled = false;
		lineRenderer = CamTarget.gameObject.AddComponent<LineRenderer>();
		
		lineRenderer.material = (Resources.Load("Effects/LineDrawSolidMat") as Material);
		
		lineRenderer.SetWidth(0.5F,0.7F);
		
		var startPoint = GameObject.FindGameObjectWithTag("StartPoint");
		lastPos = startPoint.transform.position + Vector3.up;
		CamTarget.position = startPoint.transform.position + Vector3.up;
		CamTarget.rotation = startPoint.transform.rotation;
		Camera.mainCamera.GetComponent<CameraController>().SetTarget(CamTarget);
		
		//Pathfinding
		
		PathSeeker = gameObject.AddComponent<Seeker>();
		PathSeeker.removeFirst = true;
	}

	private void LateUpdate()
	{
		if (CritterEscape.Player == null) { return; }
		if (CritterEscape.Player.HasDied) { return; }
		if (CritterEscape.ModalScreenIsActive) { return; }
		if (!CritterEscape.GameplayActive) { return; }
		if (Input.touchCount >= 2) { return; }
		if (CritterEscape.LevelFadeAlpha > 0) { return; }
		
		//Ignore Unpause button input
		
		if (CritterEscape.CurrentChapter > 0)
		{
			if (HUD.Pause.ScreenPosition.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))) { return; } // if mouse is over the pause button, return
		}
		
		if (CritterEscape.CurrentChapter == 0)
		{
			if (SelectController.ControlSelectionActive) { return; }

			if (PrologueHUD.Pause.ScreenPosition.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))) { return; } // if mouse is over the pause button, return
		}

		// Example: a press sets HoldTimerSlow to 4, so this frame leaves 3. The next frame reaches
		// 2 and sets time scale to 0.01, and two frames after that the camera follows CamTarget.
		if (HoldTimerSlow > 0)
		{
			HoldTimerSlow--;
			if (HoldTimerSlow == 2) { Time.timeScale = 0.01f; }
			if (HoldTimerSlow == 0) { CritterEscape.CameraController.SetTarget(CamTarget); }
		}
		if (HoldTimerFast > 0)
		{
			HoldTimerFast--;
			if (HoldTimerFast == 0) { Time.timeScale = CritterEscape.GameTimeScale; }
		}
	}
	
	private void Update()
	{
		if(CritterEscape.Player == null) { return; }
		if (CritterEscape.Player.HasDied) { return; }
		if (CritterEscape.ModalScreenIsActive) { return; }
		if (!CritterEscape.GameplayActive) { return; }
		if (Input.touchCount >= 2) { return; }
		if (CritterEscape.LevelFadeAlpha > 0) { return; }
		
		//Ignore Unpause button input
		
		if (CritterEscape.CurrentChapter > 0)
		{
			if (HUD.Pause.ScreenPosition.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))) { return; } // if mouse is over the pause button, return
		}
		
		if (CritterEscape.CurrentChapter == 0)
		{
			if (SelectController.ControlSelectionActive) { return; }

			if (PrologueHUD.Pause.ScreenPosition.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))) { return; } // if mouse is over the pause button, return
		}
	
		// Multi-touch already returned above, so GetPath waits until delay reaches 0.2 scaled
		// seconds and then runs every frame; delay is not reset on this path.
		if (Input.touchCount < 2)
			if(delay < 0.2f)
			{
				delay+= Time.deltaTime;
			}
			else
				GetPath();
		else
		{
			delay = 0;
			PathReleased();
		}
	}
	
	private void GetPath()
	{
		if (Input.GetMouseButtonDown(0))
		{
			if (Input.mousePosition.y<buttomy)
			{
				if (Input.mousePosition.x>buttomx&& xmGameData.selectChapterNum>0) { return; }
			}
		
			// A new press discards the old route and any rebuild of it still waiting on the Seeker.
			// Path restarts at the player, which becomes waypoint 0.
			StopAllCoroutines();
			tPath.Clear();
			vPath.Clear();
			Path.Clear();
			Path.Add(CritterEscape.Player.CachedTransform.position);
			if (CritterEscape.Player != null)
			{
				CritterEscape.Player.OnLastNode = false;
				CritterEscape.Player.SetDestination(CritterEscape.Player.CachedTransform.position);
			}
			
			HoldTimerSlow = 4;
			HoldTimerFast = 0;
			
			isDrawing = true;
			adp = 0;
			adl = 0;
			CamTarget.renderer.enabled = true;
			
			AstarPath.LastValidNode = null;
		}
		
		if (Input.GetMouseButton(0) && isDrawing)
		{
			Ray ray;
			RaycastHit hit;
			// Only hits on the A* layer within 150 units, on a collider named "Pathfinding",
			// count; other drags add nothing and leave lastPos unchanged.
			int layerMask = 1 << CritterEscape.AstarLayer;
			
			ray = thisCamera.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast(ray.origin, ray.direction, out hit, 150f, layerMask) && hit.collider.gameObject.name == "Pathfinding")
			{
				var point = hit.point;
				
				point.y+=0.1f;

				if(Path == null)
				{
					Path = new List<Vector3>();
				}
				
				#region Wii Hack
				
				// Example: 0.2-unit steps add a raw sample about every second frame. After nine
				// steps adl reaches 1.8, adding a snapped sample and restarting the rebuild.
				var distToLast = Vector3.Distance(lastPos, point);
				adp+= distToLast;
				adl+= distToLast;
				if(adl>=1.75f)
				{
					adl= 0;
					
					var point1 = GetPointOnPath(point);

					if (CritterEscape.CurrentChapter != 6)
						point1.y = 1f;

					tPath.Add(point1);

					// Restarting drops any rebuild still waiting on the Seeker; that rebuild only
					// rewrites Path after all its segments finish, so Path is left as it was.
					StopAllCoroutines();
					StartCoroutine("GetFinalPath", false);
				}
				else if(adp>=0.3f)
				{
					adp= 0;
					
					if (CritterEscape.CurrentChapter != 6)
						tPath.Add( new Vector3(point.x, 1f, point.z) );
					else
						tPath.Add( new Vector3(point.x, point.y, point.z));

				}
	
				#endregion
	
				lastPos = point;
				
				UpdateDrawPath();
			}
		}
		
		
		else	// if mouse popped and we're drawing, make paths
		{
			// Runs on every frame the button is up, so the accumulators are zeroed even when idle;
			// the rest runs only on the frame a stroke ends.
			adp = 0;
			adl = 0;
			if (isDrawing)
			{
				var point1 = GetPointOnPath(lastPos);

				if (CritterEscape.CurrentChapter != 6)
					point1.y = 1f;
					
				tPath.Add(point1);
				
				StopAllCoroutines();
				// StartCoroutine runs GetFinalPath up to its first yield before returning, so the
				// Path read below may not yet hold the rebuilt route.
				StartCoroutine("GetFinalPath", true);
			
				isDrawing = false;
				HoldTimerFast = 2;
				HoldTimerSlow = 0;
				
				if (CritterEscape.Player != null)
				{
					CritterEscape.Player.CurrentLinePathIndex = 0;
					
					if (Path.Count > 0)
					{
						CritterEscape.Player.SetDestination(Path[0]); 
					}
				}
				
				CritterEscape.CameraController.SetTarget(CritterEscape.Player.CachedTransform);
			}
		}
	}
	
	private void PathReleased()
	{
		if (isDrawing)
		{
			isDrawing = false;
			Path.Clear();
			Time.timeScale = CritterEscape.GameTimeScale;
		}
	}
	
	private void MakeDebugCubes(List<Vector3> path)
	{
		foreach (GameObject c in DebugCubes)
		{
			Destroy(c);
		}
		DebugCubes.Clear();
		
		foreach (var v in path)
		{
			var c = GameObject.CreatePrimitive(PrimitiveType.Cube);
			c.transform.position = v;
			DebugCubes.Add(c);
		}
	}
	
	private void RemoveInvalidWaypoints()
	{
		int layerMask = 1 << CritterEscape.AstarLayer;
		
		for (int z2 = 1; z2 < Path.Count; z2++)
		{
			if (!Physics.Raycast(Path[z2] + (Vector3.up * 5) + (Vector3.right * 1), Vector3.down, 10, layerMask)
			 || !Physics.Raycast(Path[z2] + (Vector3.up * 5) - (Vector3.right * 1), Vector3.down, 10, layerMask)
			 || !Physics.Raycast(Path[z2] + (Vector3.up * 5) + (Vector3.back * 1), Vector3.down, 10, layerMask)
			 || !Physics.Raycast(Path[z2] + (Vector3.up * 5) - (Vector3.back * 1), Vector3.down, 10, layerMask))
			{
				var iv = AstarPath.ToLocal(Path[z2]);
				var nd = AstarPath.GetNode(iv);
				
				Path[z2] = AstarPath.GetNearest(nd, true).vectorPos;
			}	
		}
	}
	
	/// <summary>
	/// Casts four 10-unit rays down from 5 above the point, offset one unit along ±x and ±z, on the
	/// A* layer. If any ray hits, the result is the vectorPos of the node AstarPath.GetNearest
	/// returns for the grid node there; otherwise the point is returned unchanged.
	/// </summary>
	private Vector3 GetPointOnPath(Vector3 point)
	{
		int layerMask = 1 << CritterEscape.AstarLayer;
		
			if (Physics.Raycast(point + (Vector3.up * 5) + (Vector3.right * 1), Vector3.down, 10, layerMask)
			 || Physics.Raycast(point + (Vector3.up * 5) - (Vector3.right * 1), Vector3.down, 10, layerMask)
			 || Physics.Raycast(point + (Vector3.up * 5) + (Vector3.back * 1), Vector3.down, 10, layerMask)
			 || Physics.Raycast(point + (Vector3.up * 5) - (Vector3.back * 1), Vector3.down, 10, layerMask))
			{
				var iv = AstarPath.ToLocal(point);
				var nd = AstarPath.GetNode(iv);
				
				return AstarPath.GetNearest(nd, true).vectorPos;
			}
			else
				return point;
			
	}
	
	private IEnumerator GetFinalPath(bool isFinal)
	{
		//Get smoothed path
		
		if (tPath.Count > 0)
		{
			// A sample becomes a waypoint only at a squared distance of at least lockThreshold
			// from the last one. Example: last waypoint (0,1,0) and sample (1,1,1) give 2, so the
			// sample stays in tPath and the next call tests a newer one.
			if (Path.Count == 0 || (tPath[tPath.Count - 1] - Path[Path.Count - 1]).sqrMagnitude >= lockThreshold)
			{
				Path.Add(tPath[tPath.Count - 1]);
				
				tPath.Clear();
			}
		}
		
		List<Vector3> newPath = new List<Vector3>();
		
		if (Path.Count > 0)
		{
			for (int i = 0; i < Path.Count; i++)
			{
				SearchingPath = true;
				SearchFailed = false;
				
				if (i == 0)
				{
					// CheckLineOfSight returns true when a collider blocks the segment, so only
					// blocked segments go to the Seeker. Clear segments keep their end waypoint,
					// with SearchFailed set just to skip the AddRange below. A Seeker error adds
					// nothing, dropping that waypoint.
					if (CheckLineOfSight(CritterEscape.Player.CachedTransform.position, Path[0]))
					{
						PathSeeker.StartPath(CritterEscape.Player.CachedTransform.position, Path[0]);		//will use main path
					}
					else
					{
						SearchingPath = false;
						SearchFailed = true;
						
						newPath.Add(Path[0]);
					}
				}
				else
				{
					if( CheckLineOfSight(Path[i - 1], Path[i]))
					{
						PathSeeker.StartPath(Path[i - 1], Path[i]);
					}
					else
					{
						SearchingPath = false;
						SearchFailed = true;
						
						newPath.Add(Path[i]);
					}
				}
				
				while(SearchingPath)	//if still searching for a path, wait
				{
					yield return null;
				}
				
				if (!SearchFailed)	//if valid path was found, insert it, otherwise skip
				{
					newPath.AddRange(CalculatedPath);
				}
				
			}
			
			//clear final path
			
			Path.Clear();
			
			//move waypoint height to the ground
			//only on normal chapters, some may be edited for lrt
			
			if (CritterEscape.CurrentChapter != 6)
			{
				foreach (Vector3 p in newPath)
				{
					Path.Add(new Vector3(p.x, 1f, p.z));
				}
			}
			else
			{
				foreach (Vector3 p in newPath)
				{
				
					Path.Add(new Vector3(p.x, p.y, p.z));
				}
			}

			//slim down path if waypoints are too close, cut it off at a gap that is too wide
			
			if (Path.Count > 3)	//don't slim down paths with short segments
			{
				// Skips the first point and the last two. A point under 4 units from its
				// predecessor is removed and the index rechecked; a gap over 16 units cuts that
				// point and all after it. Example: x = 0, 5, 30, 35, 40 loses indices 2 onward.
				for (int y = 1; y < Path.Count - 2; y++)
				{
					var sqrm = (Path[y - 1] - Path[y]).sqrMagnitude;
					if (sqrm < (4f * 4f))
					{
						Path.RemoveAt(y--);
					}
					if (sqrm > (16f * 16f))
					{
						Path.RemoveRange(y, Path.Count - y);
						break;
					}
				}
			}
			
			// The route's end is appended after thinning, so it survives a cut and joins straight
			// to the last kept waypoint.
			if (CritterEscape.CurrentChapter != 6)
				Path.Add(new Vector3(newPath[newPath.Count - 1].x, 1f, newPath[newPath.Count - 1].z));
			else
				Path.Add(new Vector3(newPath[newPath.Count - 1].x, newPath[newPath.Count - 1].y, newPath[newPath.Count - 1].z));

		}
		
		if (isFinal)
		{
			//once path has been confirmed, remove additional segments which are too close to each other
			
			List<Vector3> cPath = new List<Vector3>();

			for (int i = 0; i < Path.Count; i++)
			{
				cPath.Add(Path[i]);
			}
			
			if (cPath.Count > 3)	//don't slim down paths with short segments
			{
				// Removes points within 5 units of their predecessor; the loop bound spares the
				// last point. Example: x = 0, 3, 8, 12, 20 becomes 0, 8, 20.
				for (int i = 1; i < cPath.Count - 1; i++)
				{
					if ((cPath[i - 1] - cPath[i]).sqrMagnitude < (5f * 5f))	//if the waypoint is too close to the previous one, remove it
					{
						cPath.RemoveAt(i--);
					}
				}
			}
			
			Path = cPath.ToList();
		}
		
		yield return null;
	}
	
	private static List<Vector3> RebuildCurve(List<Vector3> points, float distanceSpacing)
	{
		#region Debug Log
		
		string tp = string.Empty;

		tp += "Rebuilding curve of " + points.Count + " points with spacing of " + distanceSpacing + "\n\n";

		tp += "  Original Path:\n\n";
		foreach (var p in points)
		{
			tp += "[" + Mathf.Round(p.x) + "," + Mathf.Round(p.y) + "," + Mathf.Round(p.z) + "], ";
		}
		
		tp += "\n\n       Distances:\n\n";
		
		for (int p = 1; p < points.Count; p++)
		{
			tp += "[" + ((Mathf.Round(Vector3.Distance(points[p], points[p - 1]) * 100f)) *0.01f) + "], ";
		}
		
		tp += "\n\n";
		
		#endregion
		
		List<Vector3> newPath = new List<Vector3>();
		
		tp += "  New Path:\n\n";
		
		if (points.Count > 1)
		{
			newPath.Add(points[0]);
		
			Vector3 currentPosition = points[0];
			
			for (int i = 1; i < points.Count; i++)
			{
				var target = points[i];
				
				Vector3 dir = (target - points[i - 1]).normalized;
				
				while(Vector3.Distance(points[i], currentPosition) > distanceSpacing && dir != Vector3.zero)
				{
					currentPosition += dir * distanceSpacing;
					newPath.Add(currentPosition);
				}
			}
			
			newPath.Add(points[points.Count - 1]);
			
			foreach (var p in newPath)
			{
				tp += "[" + Mathf.Round(p.x) + "," + Mathf.Round(p.y) + "," + Mathf.Round(p.z) + "], ";
			}
			
			tp += "\n\n       Distances:\n\n";
		
			for (int p = 1; p < newPath.Count; p++)
			{
				tp += "[" + ((Mathf.Round(Vector3.Distance(newPath[p], newPath[p - 1]) * 100f)) *0.01f) + "], ";
			}
			
			Debug.Log(tp + "\n\n\n");

		}
		
		return newPath;
	}
	
	private void UpdateDrawPath()
	{
		// This local list hides the tPath field. Path's last waypoint is left out, and the cursor
		// lastPos is appended after thinning.
		var tPath = new List<Vector3>();
		for (int i = 0; i < Path.Count - 1; i++)
		{
			tPath.Add(Path[i]);
		}
		
		if (tPath.Count > 1)
		{
			if ((tPath[tPath.Count - 1] - lastPos).sqrMagnitude < (4f * 4f))	//if the waypoint is too close to the last one, remove old one
			{
				tPath.RemoveAt(tPath.Count - 1);
			}
		}
		
		if (tPath.Count > 2)	//don't slim down paths with short segments
		{
			for (int y = 1; y < tPath.Count; y++)
			{
				if ((tPath[y - 1] - tPath[y]).sqrMagnitude < (5f * 5f))	//if the waypoint is too close to the previous one, remove it
				{
					tPath.RemoveAt(y--);
				}
			}
		}
		
		tPath.Add(lastPos);
		
		// Smoothed here once, then drawn unsmoothed by UpdatePath. CamTarget then follows the
		// cursor at height 1.1, or 1.1 above it in chapter 6.
		tPath = PostProcessSplines.CatmullRom(tPath.ToArray(), 3).ToList();
		
		UpdatePath(tPath);
		
		if (tPath.Count > 0)
		{
			if (CritterEscape.CurrentChapter != 6)
				CamTarget.transform.position = new Vector3(lastPos.x, 1.1f , lastPos.z);
			else
				CamTarget.transform.position = new Vector3(lastPos.x, lastPos.y + 1.1f , lastPos.z);
		}
	}
	
	/// <summary>
	/// Draws the remaining route from the player's current position through a copy of Path,
	/// smoothed in UpdatePath, and moves CamTarget to its end.
	/// </summary>
	public void UpdateCritterPath()
	{
		var tPath = new List<Vector3>();
		for (int i = 0; i < Path.Count; i++)
		{
			tPath.Add(Path[i]);
		}
		
		tPath.Insert(0, CritterEscape.Player.CachedTransform.position);
		
		UpdatePath(tPath, true);

		if (CritterEscape.CurrentChapter != 6)
			CamTarget.transform.position = new Vector3(tPath[tPath.Count - 1].x, 1.1f , tPath[tPath.Count - 1].z);
		else
			CamTarget.transform.position = new Vector3(tPath[tPath.Count - 1].x, tPath[tPath.Count - 1].y + 1.1f , tPath[tPath.Count - 1].z);
	}
	
	public void UpdatePath(List<Vector3> path)
	{
		UpdatePath(path, false);
	}
	
	/// <summary>
	/// Fewer than two points hide the line. In chapter 6 vertices are drawn 1 unit above their
	/// points, whose stored heights follow the surface; elsewhere the points are already at height
	/// 1.
	/// </summary>
	public void UpdatePath(List<Vector3> path, bool smooth)
	{
		if (path.Count > 1)
		{
				if (smooth)
				{
					path = AstarProcess.PostProcessSplines.CatmullRom(path.ToArray(), 3).ToList();
				}
				
				lineRenderer.renderer.enabled = true;
		
				lineRenderer.SetVertexCount(path.Count);
	
				if (CritterEscape.CurrentChapter != 6)
				{
					for (int i = 0; i < path.Count; i++)
					{
						lineRenderer.SetPosition(i, path[i]);
					}
				}
				else
				{
					for (int i = 0; i < path.Count; i++)
					{
						lineRenderer.SetPosition(i, new Vector3(path[i].x, (path[i].y + 1f), path[i].z));
					}
				}
		}
		else
		{
			lineRenderer.renderer.enabled = false;
			
			lineRenderer.SetVertexCount(0);
		}
	}
	
	/// <summary>
	/// Seeker callbacks. AsEnumerable returns the same array, so CalculatedPath refers to newPoints
	/// itself.
	/// </summary>
	public void PathComplete(Vector3[] newPoints)
	{
		SearchingPath = false;

		CalculatedPath = newPoints.AsEnumerable();	//T = Vector3, so it fits
	}
	
	public void PathError()
	{
		SearchingPath = false;
		
		SearchFailed = true;
	}
	
	private float buttomx, buttomy;
	
	/// <summary>
	/// Returns Physics.Linecast's result on the collision and static-objects layers, which is true
	/// when the line is blocked.
	/// </summary>
	public bool CheckLineOfSight(Vector3 from, Vector3 to)
	{
		int layerMask = 1 <<  REGame.CollisionLayer;
		layerMask = layerMask | (1 << (REGame.StaticObjectsLayer & 31));
				
		return Physics.Linecast(from, to, layerMask);
	}
	
	/// <summary>
	/// True if either of two lines to the target is blocked. They start one unit behind the player,
	/// half its collider height up, and are offset half its width each way along forward turned a
	/// quarter in the horizontal plane: forward (0,0,1) gives (-1,0,0). Outside chapter 6 that
	/// vector's y is zeroed.
	/// </summary>
	public bool CheckLineOfSightFromPlayer(Vector3 to)
	{
		var right = CritterEscape.Player.CachedTransform.forward;
		
		var forwardX = right.x;
		
		right.x = -right.z;
		
		if (CritterEscape.CurrentChapter != 6)
			right.y = 0;
		
		right.z = forwardX;
		
		var playerCenter = CritterEscape.Player.CachedTransform.position + (CritterEscape.Player.CachedTransform.forward * -1);
		playerCenter.y += (CritterEscape.Player.CachedCollider.bounds.size.y * 0.5f);
		
		var rightSide = playerCenter + (right * CritterEscape.Player.CachedCollider.bounds.size.x * 0.5f);
		var leftSide = playerCenter - (right * CritterEscape.Player.CachedCollider.bounds.size.x * 0.5f);

		var layerMask = 1 <<  REGame.CollisionLayer;
		layerMask = layerMask | (1 << (REGame.StaticObjectsLayer & 31));

		if (Physics.Linecast(leftSide, to, layerMask) || Physics.Linecast(rightSide, to, layerMask)) { return true; }
		
		return false;
	}
}
