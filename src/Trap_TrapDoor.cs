/// <summary>
/// Pit trap that opens shortly after the player steps on it, melts what is inside while open, and
/// pulls victims toward its centre.
/// </summary>
public class Trap_TrapDoor : CETrap
{
	public UnityEngine.GameObject AnimatedAsset;

	public UnityEngine.ParticleEmitter Bubbles;

	public bool IsOpen;

	public bool IsOpening;

	public bool IsClosing;

	private bool IsCycling;

	private System.Collections.Generic.List<UnityEngine.Transform> Victims;

	/// <summary>
	/// Timeline: 0.7s delay, bubbles and texture start, 0.5s later the pit counts as open, then it
	/// closes 4.5s after that, so it is lethal for 4.5s of a 5.7s cycle.
	/// </summary>
	private System.Collections.IEnumerator TurnOn()
	{
		yield return new UnityEngine.WaitForSeconds(0.7f);
		UnityEngine.ParticleEmitter emitter = this.Bubbles;
		emitter.emit = true;
		this.StartCoroutine("OpenPitTexture");
		if (this.sActivate != null && CritterEscape.GameplayActive)
		{
			CritterEscape.PlaySound(this.sActivate, this.CachedTransform.position, 4f);
		}
		yield return new UnityEngine.WaitForSeconds(0.5f);
		this.IsOpen = true;
		yield return new UnityEngine.WaitForSeconds(4.5f);
		this.TurnOff();
		this.IsCycling = false;
	}

	/// <summary>
	/// Colliders gathered while closed get processed once, on the first frame the pit is open, then
	/// the list is cleared so each one is handled only once.
	/// </summary>
	public override void OnEnterFrame()
	{
		if (this.IsOpen && this.ResidingColliders.Count > 0)
		{
			System.Collections.Generic.List<UnityEngine.Collider>.Enumerator enumerator = this.ResidingColliders.GetEnumerator();
			while (enumerator.MoveNext())
			{
				UnityEngine.Collider current = enumerator.Current;
				this.OnTriggerCharacter(current);
			}
			this.ResidingColliders.Clear();
		}
	}

	private void TurnOff()
	{
		UnityEngine.ParticleEmitter emitter = this.Bubbles;
		emitter.emit = false;
		this.StartCoroutine("ClosePitTexture");
		this.IsOpen = false;
	}

	public override void OnTriggerCharacter(UnityEngine.Collider obj)
	{
		base.OnTriggerCharacter(obj);
		if (obj == null)
		{
			return;
		}
		if (obj.gameObject == null)
		{
			return;
		}
		// Once the last bonus crystal is collected the pit no longer affects anything.
		if (CritterEscape.LastBonusCrystalCollected)
		{
			return;
		}
		if (this.IsOpen)
		{
			CEPlayer component = obj.gameObject.GetComponent<CEPlayer>();
			// Mighty Muck or the Hazmat hat keep the player from being melted, and HasDied stops
			// repeat statistics.
			if (this.AffectsPlayer && component != null && !component.HasDied && !component.MightyMuckActive && CritterEscape.ActiveHat != "Hazmat")
			{
				if (component.HulkMode)
				{
					component.HulkStop();
				}
				CritterEscape.TrackEvent("Total Times Defeated", true);
				CritterEscape.TrackEvent("Total Times Defeated by Ooze Pits", true);
				// The counter is incremented before the achievement check, so the check always
				// sees the new total.
				AchievementsManager.CheckForAchievement("KOdByOozePit", CritterEscape.KOdByOozePit = CritterEscape.KOdByOozePit + 1);
				AchievementsManager.CheckForAchievement("KOdByTraps", CritterEscape.KOdByTraps = CritterEscape.KOdByTraps + 1);
				component.SetMelted();
				this.DrawIn(component.CachedTransform);
			}
			else if (this.AffectsEnemies && component == null)
			{
				CECharacter componentInChildren = obj.GetComponent<CECharacter> ();
				if (componentInChildren != null)
				{
					if (obj.GetComponent<NPC_RescuedCritter>() != null)
					{
						if (CritterEscape.Player != null && !CritterEscape.Player.MightyMuckActive && CritterEscape.ActiveHat != "Hazmat")
						{
							CritterEscape.TrackEvent("Total Caged Critters Defeated", true);
							CritterEscape.TrackEvent("Total Caged Critters Defeated by Ooze Pits", true);
							// Sacrificed critters are counted even when they have already died,
							// but only living ones are melted and pulled in.
							AchievementsManager.CheckForAchievement("CrittersSacrificed", CritterEscape.CrittersSacrificed = CritterEscape.CrittersSacrificed + 1);
							if (!componentInChildren.HasDied)
							{
								componentInChildren.Melt();
								this.DrawIn(componentInChildren.CachedTransform);
							}
						}
					}
					else
					{
						// NPC_TCB3 ignores the pit completely and is never counted.
						if (obj.GetComponent<NPC_TCB3>() != null)
						{
							return;
						}
						CritterEscape.TrackEvent("Total Enemies Defeated", true);
						CritterEscape.TrackEvent("Total Enemies Defeated by Ooze Pits", true);
						AchievementsManager.CheckForAchievement("KOdEnemiesWithTraps", CritterEscape.KOdEnemiesWithTraps = CritterEscape.KOdEnemiesWithTraps + 1);
						if (!componentInChildren.HasDied)
						{
							componentInChildren.Melt();
							this.DrawIn(componentInChildren.CachedTransform);
						}
					}
				}
			}
		}
		else
		{
			if (!this.ResidingColliders.Contains(obj))
			{
				this.ResidingColliders.Add(obj);
			}
			// Only a player who is not in disguise starts the opening sequence, and only when no
			// earlier sequence is still running.
			CEPlayer component2 = obj.gameObject.GetComponent<CEPlayer>();
			if (component2 != null && !component2.DisguiseMode && !this.IsCycling)
			{
				this.IsCycling = true;
				this.StartCoroutine(this.TurnOn());
			}
		}
	}

	public override void OnInitialized()
	{
		base.OnInitialized();
		this.AnimatedAsset.renderer.material.SetTextureOffset("_MainTex", new UnityEngine.Vector2(0f, 0f));
		UnityEngine.ParticleEmitter bubbles = this.Bubbles;
		bubbles.emit = false;
		this.IsActive = true;
		this.Victims = new System.Collections.Generic.List<UnityEngine.Transform>();
		this.StartCoroutine("TractorLoop");
	}

	/// <summary>
	/// Pulls victims every physics step while any exist, and otherwise polls every 0.3s.
	/// </summary>
	private System.Collections.IEnumerator TractorLoop()
	{
		while (true)
		{
			if (this.Victims.Count > 0)
			{
				this.TractorObjects();
				yield return new UnityEngine.WaitForFixedUpdate();
				continue;
			}
			yield return new UnityEngine.WaitForSeconds(0.3f);
		}
	}

	/// <summary>
	/// Victims are never removed, so anything drawn in is pulled for the rest of this trap's
	/// lifetime.
	/// </summary>
	private void DrawIn(UnityEngine.Transform theVictim)
	{
		if (!this.Victims.Contains(theVictim))
		{
			this.Victims.Add(theVictim);
		}
	}

	private void TractorObjects()
	{
		System.Collections.Generic.List<UnityEngine.Transform>.Enumerator enumerator = this.Victims.GetEnumerator();
		while (enumerator.MoveNext())
		{
			UnityEngine.Transform current = enumerator.Current;
			if (!(current == null))
			{
				this.TractorObject(current);
			}
		}
	}

	/// <summary>
	/// The pull is horizontal at 4 units per second. The direction is normalised before y is
	/// zeroed, so a height difference slows the pull.
	/// </summary>
	private void TractorObject(UnityEngine.Transform t)
	{
		UnityEngine.Vector3 normalized = (this.CachedTransform.position - t.position).normalized;
		normalized.y = 0f;
		t.position += normalized * UnityEngine.Time.deltaTime * 4f;
	}

	/// <summary>
	/// Scrolls the texture by 0.05 per frame down to -0.5, which takes about 10 frames, and cancels
	/// any closing scroll already running.
	/// </summary>
	private System.Collections.IEnumerator OpenPitTexture()
	{
		if (this.IsClosing)
		{
			this.StopCoroutine("ClosePitTexture");
			this.IsClosing = false;
		}
		this.IsOpening = true;
		while (this.IsOpening)
		{
			float y = ((this.AnimatedAsset.renderer.material.GetTextureOffset("_MainTex")).y);
			if (y > -0.5f)
			{
				this.AnimatedAsset.renderer.material.SetTextureOffset("_MainTex", new UnityEngine.Vector2(0f, y - 0.05f));
				yield return null;
				continue;
			}
			this.IsOpening = false;
			this.AnimatedAsset.renderer.material.SetTextureOffset("_MainTex", new UnityEngine.Vector2(0f, -0.5f));
		}
	}

	/// <summary>
	/// Mirror of OpenPitTexture that scrolls the offset back up to 0.
	/// </summary>
	private System.Collections.IEnumerator ClosePitTexture()
	{
		if (this.IsOpening)
		{
			this.StopCoroutine("OpenPitTexture");
			this.IsOpening = false;
		}
		this.IsClosing = true;
		while (this.IsClosing)
		{
			float y = ((this.AnimatedAsset.renderer.material.GetTextureOffset("_MainTex")).y);
			if (y < 0f)
			{
				this.AnimatedAsset.renderer.material.SetTextureOffset("_MainTex", new UnityEngine.Vector2(0f, y + 0.05f));
				yield return null;
				continue;
			}
			this.IsClosing = false;
			this.AnimatedAsset.renderer.material.SetTextureOffset("_MainTex", new UnityEngine.Vector2(0f, 0f));
		}
	}
}
