/*
 * Moves one enemy with a navigation agent. It stays frozen, with its collider off, until Delay
 * seconds pass, then walks toward Target at AttackSpeed. Update applies the current speeds only
 * while the game is Playing and the enemy is walking, so a pause halts both movement and
 * animation. The first projectile hit turns it toward Home at RunawaySpeed. Events report that
 * hit, reaching Home while fleeing, and touching Target.
 */
using UnityEngine;
using System.Collections;

namespace Crosstales.Games.OustSanta
{

    public class EnemyController : MonoBehaviour
    {
        #region Variables

        public GameObject Target;

        public Transform Home;

        public float Delay;

        public float AttackSpeed = 3.5f;

        public float RunawaySpeed = 7f;

        /// <summary>
        /// Animator playback multiplier: 1 while attacking and 2 after a projectile hit.
        /// </summary>
        private float currentAnimSpeed = 1f;

        private Animator anim;

        private NavMeshAgent nma;

        private bool isRunningHome;

        private bool isWalking;

        private float currentSpeed;

        #endregion

        #region Events

        public delegate void EnemyHit(GameObject go);
        public event EnemyHit OnEnemyHit;
        public delegate void EnemyHome(GameObject go);
        public event EnemyHome OnEnemyHome;
        public delegate void EnemyHitTarget(GameObject go);
        public event EnemyHitTarget OnEnemyHitTarget;

        #endregion

        #region MonoBehaviour methods

        private void Start()
        {
            anim = gameObject.GetComponent<Animator>();
            nma = gameObject.GetComponent<NavMeshAgent>();

            // Both speeds stay at zero until the delay coroutine sets isWalking, because Update
            // forces zero until then.
            nma.speed = 0f;
            anim.speed = 0f;

            StartCoroutine(delay());
        }

        public void Update()
        {
            if (Context.Data.State == State.Playing && isWalking)
            {
                nma.speed = currentSpeed;
                anim.speed = currentAnimSpeed;
            }
            else
            {
                nma.speed = 0f;
                anim.speed = 0f;
            }
        }

        public void OnCollisionEnter(Collision coll)
        {
            // isRunningHome makes only the first projectile count; later hits while fleeing
            // neither raise OnEnemyHit nor destroy the projectile.
            if (coll.transform.tag.Equals("Projectile") && !isRunningHome)
            {
                OnEnemyHit(gameObject);

                Destroy(coll.gameObject);

                currentSpeed = RunawaySpeed;

                currentAnimSpeed = 2f;

                nma.SetDestination(Home.position);

                isRunningHome = true;
            }
        }

        public void OnTriggerEnter(Collider coll)
        {
            // The Home event fires only for an enemy that was hit, so an attacking enemy that
            // passes through a Home trigger raises nothing.
            if (coll.transform.tag.Equals("Home") && isRunningHome)
            {
                OnEnemyHome(gameObject);
            }

            // This check ignores isRunningHome, so a fleeing enemy that touches Target still
            // raises OnEnemyHitTarget.
            if (coll.transform.gameObject.Equals(Target))
            {
                OnEnemyHitTarget(gameObject);
            }
        }

        #endregion

        #region Private methods

        private IEnumerator delay()
        {
            // With the collider off and the body kinematic during the wait, no projectile or
            // trigger contact can register before the enemy starts moving.
            collider.enabled = false;
            rigidbody.isKinematic = true;

            yield return new WaitForSeconds(Delay);

            // The destination is Target's position at this moment; if Target moves later, the path
            // does not follow it.
            nma.SetDestination(Target.transform.position);

            currentSpeed = AttackSpeed;

            anim.SetFloat("Speed", 1f);

            isWalking = true;

            rigidbody.isKinematic = false;
            collider.enabled = true;
        }

        #endregion
    }
}
