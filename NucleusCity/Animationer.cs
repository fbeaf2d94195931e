using UnityEngine;

namespace NucleusCity
{
    public class Animationer : MonoBehaviour
    {
        [SerializeField] private Animator animator;
        /// <summary>
        /// Last key passed to PlayAnim. It stays null until the first call and is not updated when
        /// the Animator changes state.
        /// </summary>
        private string currentAnim;

        public void PlayAnim(string anim)
        {
            animator.Play(anim);
            currentAnim = anim;
        }

        public string GetAnim()
        {
            return currentAnim;
        }
    }
}
