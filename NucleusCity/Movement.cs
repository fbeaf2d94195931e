/*
 * Move turns the move input into acceleration along −x on the Rigidbody, ignoring mass: move 1
 * with speed 50 adds (−50, 0, 0).
 */
using UnityEngine;

namespace NucleusCity
{
    public class Movement : MonoBehaviour
    {
        [SerializeField] private float speed = 50f;
        
        [System.NonSerialized] public float move;
        [System.NonSerialized] public float force;

        private Rigidbody rb;
        
        private void Start()
        {
            rb = GetComponent<Rigidbody>();
        }
        
        public void Move()
        {
            force = move * speed;
            rb.AddForce(Vector3.left * force, ForceMode.Acceleration);
        }

    }
}
