using UnityEngine;

public class Animal : MonoBehaviour
{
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


    // Use this for initialization
    void Start()
    {
        m_Animator = GetComponent<Animator>();
        m_Agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        mf_HealthVal = 100.0f;
    }

    public void ApplyDamage(float _val)
    {
        if (mf_HealthVal > 0.0f)
        {
            mf_HealthVal -= _val;
        }

        // Health is clamped at 0. For example, 30 health and 50 damage gives 0 and Died, and later
        // hits change nothing.
        if(mf_HealthVal <= 0.0f)
        {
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
        // The animator integer is the enum's position (Idle 0 to Died 6), so reordering
        // e_AnimalState changes which animation plays.
        m_Animator.SetInteger("AnimCount", (int)m_AnimalState);
        if (mb_Alerted)
        {
            // A new spot is picked once within 5 units of the current destination.
            if (m_Agent.remainingDistance < 5f)
            {
                m_Agent.speed = mf_WalkSpeed;
                m_AnimalState = e_AnimalState.Run;
                Vector3 randomDirection = Random.insideUnitSphere * 100.0f;
                randomDirection += transform.position;
                UnityEngine.AI.NavMeshHit hit;
                // Snaps a random point up to 100 units away onto the navmesh.
                UnityEngine.AI.NavMesh.SamplePosition(randomDirection, out hit, 100.0f, UnityEngine.AI.NavMesh.AllAreas);
                Vector3 finalPosition = hit.position;
                m_Agent.SetDestination(finalPosition);
            }
        }
    }
}
