using UnityEngine;

namespace NucleusCity
{
    public class InteractableActivator : Activator
    {
        [SerializeField] private Interactable interactable;
        [SerializeField] private float waitTime;
        
        private bool doTheThing;
        private bool wasTheThing;
        
        protected override void Start()
        {
            base.Start();
            doTheThing = true;
        }

        protected override void Update()
        {
            base.Update();

            if (interactable.gameObject.activeSelf == false)
            {
                StopAllCoroutines();
                gameObject.SetActive(false);
                return;
            }
            
            if (interactable.PublicInInteraction() == true)
            {
                doTheThing = false;
            }
            else if (doTheThing == false && wasTheThing == true)
            {
                StartCoroutine(CoyoteTime());
            }
            wasTheThing = interactable.PublicInInteraction();
        }

        protected override void Activate()
        {
            if (doTheThing)
            {
                interactable.PublicActivate();
            }
        }

        private System.Collections.IEnumerator CoyoteTime()
        {
            yield return new WaitForSeconds(waitTime);
            doTheThing = true;
        }
    }
}
