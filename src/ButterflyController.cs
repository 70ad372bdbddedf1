/*
 * Moves a butterfly that either flies toward the nearest object tagged FlowerPatch or flees the
 * player, steering through a CharacterController. Start randomizes the wing animation speed and
 * begins a one-second loop in which TargetingLoop and the SetTargetPatch coroutine call each other
 * to refresh TargetPatch. Each frame, Update works out the player's distance, sets Speed and
 * Fleeing, and then moves. When fleeing it turns with FacePoint, and when seeking it uses
 * TurnTowardPoint. Speed is shared state, since TurnTowardPoint also uses it as its turn rate.
 */
using UnityEngine;
using System.Collections;

public class ButterflyController : MonoBehaviour
{
    public GameObject AnimatedMesh;
    Transform CachedTransform;
    CharacterController CC;
    float Speed = 3;
    bool Fleeing;
    /// <summary>
    /// A squared distance rolled between 150 and 250, so fleeing stops somewhere between about 12.2
    /// and 15.8 units from the player.
    /// </summary>
    float FleeDistance;
    Transform TargetPatch;

    void Start()
    {
        CachedTransform = transform;
        if (AnimatedMesh != null)
        {
            Random.seed++;
            AnimatedMesh.animation["Take 001"].speed = Random.Range(0.9f, 1.1f);
            AnimatedMesh.animation.Play();
        }
        CC = GetComponent<CharacterController>();
        TargetingLoop();
    }
    void TargetingLoop()
    {
        TargetPatch = GetNearestFlowerPatch();
        StartCoroutine("SetTargetPatch");
    }
    IEnumerator SetTargetPatch()
    {
        yield return new WaitForSeconds(1.0f);
        TargetingLoop();

    }

    void Update()
    {
        Speed = 3.0f;
        if (CritterEscape.Player != null)
        {
            // Distances here are squared. Below 20 (about 4.5 units) the butterfly starts fleeing,
            // and while it stays that close it re-rolls FleeDistance and calls SetWantsToGrab
            // every frame.
            float distToHamish = (CachedTransform.position - CritterEscape.Player.CachedTransform.position).sqrMagnitude;
            if (Fleeing && distToHamish > FleeDistance)
                Fleeing = false;

            else if (distToHamish < 20.0f)
            {
                CritterEscape.Player.SetWantsToGrab();
                Fleeing = true;
                Random.seed++;
                FleeDistance = Random.Range(150.0f, 250.0f);
            }

            if (Fleeing)
            {
                // Flee speed falls with distance: at 20 it is 8 - 0.6 = 7.4, and from about 166.7
                // onward it is clamped to 3.
                Speed = 8.0f - (distToHamish * 0.03f);
                if (Speed < 3.0f)
                    Speed = 3.0f;
            }


        }
        else
        {
            // With no player, fleeing is cleared, so the flee branch below only runs when Player
            // is set.
            Fleeing = false;
        }
        if (Fleeing)
        {
            Vector3 awayDir = (CachedTransform.position - CritterEscape.Player.CachedTransform.position).normalized;
            CC.Move(awayDir * Speed * 0.5f * Time.deltaTime);
            FacePoint(CachedTransform.position + (awayDir * Speed));

        }
        else if (TargetPatch != null)
        {
            float dist_Filter = (CachedTransform.position - TargetPatch.position).sqrMagnitude;
            Vector3 towardDir = (CachedTransform.position - TargetPatch.position).normalized;
            towardDir.y = 0;
            // Movement stops within a squared distance of 15 (about 3.9 units), but turning
            // continues. towardDir points away from the patch, hence the negation.
            if (dist_Filter > 15)
            {
                CC.Move(-towardDir * Speed * Time.deltaTime);
            }
            TurnTowardPoint(CachedTransform.position - (towardDir * Speed));
        }

        CC.Move(Vector3.down * 0.03f);

    }
    Transform GetNearestFlowerPatch()
    {
        float shortestDistance = 100000000000000;
        Transform nearestPatch = null;
        GameObject[] allobjs = GameObject.FindGameObjectsWithTag("FlowerPatch");
        foreach (GameObject go in allobjs)
        {
            Transform patch = go.transform;
            // The first patch seeds shortestDistance, so the large starting value never decides
            // anything. With no tagged objects the result is null and Update skips seeking.
            if (nearestPatch == null)
            {
                nearestPatch = patch;
                shortestDistance = (CachedTransform.position - patch.position).sqrMagnitude;
            }
            else
            {
                float dist = (CachedTransform.position - patch.position).sqrMagnitude;
                if (dist < shortestDistance)
                {
                    shortestDistance = dist;
                    nearestPatch = patch;
                }
            }
        }
        return nearestPatch;
    }

    public void FacePoint(Vector3 thePosition)
    {
        Vector3 relPos = thePosition - CachedTransform.position;
        relPos.y = 0;

        if (relPos != Vector3.zero)
        {
            CachedTransform.rotation = Quaternion.LookRotation(relPos);
            CachedTransform.eulerAngles = new Vector3(0, CachedTransform.eulerAngles.y, 0);
        }
    }
    public void TurnTowardPoint(Vector3 thePosition)
    {
        Vector3 relPos = thePosition - CachedTransform.position;
        relPos.y = 0;
        if (relPos != Vector3.zero)
        {
            CachedTransform.rotation = Quaternion.Slerp(CachedTransform.rotation, Quaternion.LookRotation(relPos), Speed * Time.deltaTime);
            CachedTransform.eulerAngles = new Vector3(0, CachedTransform.eulerAngles.y, 0);
        }

    }
}
