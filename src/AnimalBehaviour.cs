/*
 * Drives one animal on the NavMesh. Its health, alert and movement flags decide whether Update
 * picks a new random flee destination each frame, and its state enum is pushed to the Animator as
 * an integer. Damage goes through Apply_Damage, which wraps ApplyDamage; on the killing hit it
 * stops movement, disables the agent and tells the level info to recheck targets.
 * Set_TransparancyShader stores each child renderer's material and puts on the x-ray material, and
 * Set_NormalShader later restores them by index, so the two must be called in that order.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimalBehaviour : MonoBehaviour
{
    /// <summary>
    /// The declaration order sets the integer the Animator receives as "AnimCount", from Idle = 0
    /// through Died = 6, so reordering these values changes which animation plays.
    /// </summary>
    public enum e_AnimalState
    {
        Idle,
        Walk,
        Run,
        Eat,
        Attack,
        Hurt,
        Died
    }
    public enum e_AnimalBehaviour
    {
        RunAway,
        Attack
    }

    public e_AnimalState m_AnimalState;
    public e_AnimalBehaviour m_AnimalBehaviour;
    public Animator m_Animator;
    public UnityEngine.AI.NavMeshAgent m_Agent;
    [Range(0.0f, 100f)]
    public float mf_HealthVal;
    public float mf_WalkSpeed;
    public float mf_RunSpeed;
    public bool mb_Alerted;
    public bool mb_CanMove = true;
    public GameObject mg_Player;
    public List<GameObject> mg_Wkpts;
    public GameObject mg_BloodProjector;
    public Material m_XRayMaterial;
    /// <summary>
    /// Holds the replaced materials in the order GetComponentsInChildren returned the renderers;
    /// Set_NormalShader matches them back by that same index.
    /// </summary>
    List<Material> mlist_NormalMats = new List<Material>();


    // Use this for initialization
    void Start()
    {
        m_Animator = GetComponent<Animator>();
        m_Agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        // This replaces whatever health was set in the Inspector with a full 100.
        mf_HealthVal = 100.0f;
    }

    public void ApplyDamage(float _val)
    {
        if (mf_HealthVal > 0.0f)
        {
            // Damage is subtracted only while the animal is still alive, so a corpse is not pushed
            // further below zero.
            mf_HealthVal -= _val;
        }

        if(mf_HealthVal <= 0.0f)
        {
            // Overshoot is clamped; for example, 30 health taking 50 damage goes to -20, then is
            // set to 0 and the state becomes Died.
            mf_HealthVal = 0.0f;
            m_AnimalState = e_AnimalState.Died;
            m_Agent.enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.K))
        {
            mb_Alerted = true;
        }
        // This runs every frame before the movement check, so the Animator also receives Died or
        // Idle after movement has stopped.
        m_Animator.SetInteger("AnimCount", (int)m_AnimalState);
        if (mb_Alerted && mb_CanMove && mf_HealthVal > 0.0f)
        {
            // A new target is chosen only when the agent is within 5 units of its current
            // destination. The raw point lies anywhere within 100 units of the animal and is then
            // snapped to the nearest NavMesh position within 100 units.
            if (m_Agent.remainingDistance < 5f)
            {
                m_Agent.speed = mf_RunSpeed;
                m_AnimalState = e_AnimalState.Run;
                Vector3 randomDirection = Random.insideUnitSphere * 100.0f;
                randomDirection += transform.position;
                UnityEngine.AI.NavMeshHit hit;
                UnityEngine.AI.NavMesh.SamplePosition(randomDirection, out hit, 100.0f, UnityEngine.AI.NavMesh.AllAreas);
                Vector3 finalPosition = hit.position;
                m_Agent.SetDestination(finalPosition);
            }
        }
    }

    public void Alert()
    {
        mb_Alerted = true;
    }

    public void Apply_Damage(float _val, int _part)
    {
        // Returning early for an animal that is already dead means Check_LevelTargets runs only on
        // the hit that kills it.
        if (mf_HealthVal <= 0.0f)
            return;
        ApplyDamage(_val);
        if (mf_HealthVal <= 0.0f)
        {
            mb_CanMove = false;
            GameManager._instance.scr_LevelInfo.Check_LevelTargets();
        }
    }

    public void Activate_BloodProjector(RaycastHit _hit)
    {
        mg_BloodProjector.transform.position = _hit.point;
        mg_BloodProjector.SetActive(true);
    }

    public void Make_Idle()
    {
        // A dead animal keeps its Died state, but movement is halted either way.
        if (mf_HealthVal > 0.0f)
            m_AnimalState = e_AnimalState.Idle;
        mb_CanMove = false;
        m_Agent.isStopped = true;
    }

    public void Set_Wkpt()
    {
        if (mg_Wkpts.Count > 0)
        {
            // Only the first waypoint in the list is ever activated.
            mg_Wkpts[0].SetActive(true);
        }
    }

    public void Set_TransparancyShader()
    {
        Renderer[] _renderers = GetComponentsInChildren<Renderer>();
        mlist_NormalMats.Clear();
        for (int i = 0; i < _renderers.Length; i++)
        {
            mlist_NormalMats.Add(_renderers[i].material);
            _renderers[i].material = m_XRayMaterial;
        }
    }

    public void Set_NormalShader()
    {
        Renderer[] _renderers = GetComponentsInChildren<Renderer>();
        // The loop stops at the shorter of the two counts, so it is safe to call before any
        // materials were saved, in which case nothing changes.
        for (int i = 0; i < _renderers.Length && i < mlist_NormalMats.Count; i++)
        {
            _renderers[i].material = mlist_NormalMats[i];
        }
    }
}
