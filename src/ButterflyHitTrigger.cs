/*
 * Handles the butterfly's catch trigger. A qualifying collider destroys the butterfly and spawns a
 * particle effect, then plays a random sound and updates the game's butterfly counters and
 * achievement check.
 */
using UnityEngine;

public class ButterflyHitTrigger : MonoBehaviour
{
    public GameObject Owner;
    public GameObject DeathParticle;

    public AudioClip s1, s2, s3, s4, s5;

    void OnTriggerEnter(Collider obj)
    {
        // While either player power is active, any collider counts if the player is within a
        // squared distance of 55 (about 7.4 units). Otherwise only a collider tagged PlayerHand
        // counts.
        if(Owner != null && (CritterEscape.Player.MightyMuckActive || CritterEscape.Player.HulkMode))
        {
            float hamishDist = (Owner.transform.position - CritterEscape.Player.CachedTransform.position).sqrMagnitude;
            if (hamishDist < 55.0f)
            {
                WasHit(obj.transform);
            }
        }
        else if (obj.gameObject.tag == "PlayerHand")
        {
            WasHit(obj.transform);
        }
    }
    void WasHit(Transform t)
    {

        // Owner is destroyed and cleared on the first hit, so later triggers in the same frame or
        // afterwards do nothing and the butterfly is counted only once.
        if (Owner != null)
        {

            GameObject after = (GameObject)GameObject.Instantiate(DeathParticle);
            // With MightyMuckActive, the effect and a poof appear at the butterfly. Otherwise the
            // effect appears at the collider that hit it.
            if (CritterEscape.Player.MightyMuckActive)
            {
                after.transform.position = Owner.transform.position;
                GameObject newPoof = (GameObject)GameObject.Instantiate(CritterEscape.PoofPrefab);
                newPoof.transform.position = Owner.transform.position;
            }
            else
                after.transform.position = t.position;

            PlayRandomSound();
            CritterEscape.ButterfliesCollected++;
            CritterEscape.TrackEvent("Total Butterflies Collected", true);
            AchievementsManager.CheckForAchievement("TotalButterfliesCollected", ++CritterEscape.TotalButterfliesCollected);
            GameObject.Destroy(Owner);
            Owner = null;

        }

    }
    void PlayRandomSound()
    {
        // The integer overload's upper bound is exclusive, so rand is 1 to 5 and each clip is
        // equally likely.
        int rand = Random.Range(1, 6);
        switch (rand)
        {
            case 1:
                CritterEscape.PlaySound(s1, Vector3.zero, 0.5f);
                break;
            case 2:
                CritterEscape.PlaySound(s2, Vector3.zero, 0.5f);
                break;
            case 3:
                CritterEscape.PlaySound(s3, Vector3.zero, 0.5f);
                break;
            case 4:
                CritterEscape.PlaySound(s4, Vector3.zero, 0.5f);
                break;
            case 5:
                CritterEscape.PlaySound(s5, Vector3.zero, 0.5f);
                break;

        }
    }
}
