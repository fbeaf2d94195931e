using UnityEngine;

namespace NucleusCity
{
    /// <summary>
    /// Base for trigger zones. Activate fires every frame the interact input is set and the game is
    /// not paused, while the player is inside or holdOn is set.
    /// </summary>
    public abstract class Activator : MonoBehaviour
    {
        protected GameManager manager;
        protected InputManager input;
        protected bool holdOn; // An interaction in progress keeps taking presses
        private bool playerIn;

        protected virtual void Start()
        {
            StartUp();
        }

        protected virtual void StartUp()
        {
            // One object tagged GameManager with a GameManager component must exist when this
            // runs.
            manager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
            input = manager.input;
        }

        protected virtual void Update()
        {
            if (input.interact && !manager.paused && (playerIn || holdOn))
            {
                Activate();
            }
        }

        protected abstract void Activate();

        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                playerIn = true;
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                playerIn = false;
            }
        }
    }
}
