/*
 * Feeds the NavMeshAgent's current speed to the Animator's "Speed" float every frame, and lets
 * callers set its "Attack" bool.
 */
using UnityEngine;
using UnityEngine.AI;
public class AnimationController : MonoBehaviour
{
    public NavMeshAgent Agent;
    public Animator Anim;
    // Use this for initialization
    private void Start()
    {
        // Replaces any Inspector-assigned Agent with the one on this GameObject.
        Agent = gameObject.GetComponent<NavMeshAgent>();
    }

    public void SetisAttacking(bool isAttacking)
    {
        Anim.SetBool("Attack", isAttacking);
    }


    // Update is called once per frame
    private void Update()
    {
        // Anim is never fetched here, so it must be assigned externally.
        if (Anim != null)
        {
            Anim.SetFloat("Speed", Agent.velocity.magnitude);
        }
    }
}
