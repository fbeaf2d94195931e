/*
 * Gates another Interactable behind this trigger: Activate forwards to it only while canActivate
 * is set. Update clears the flag while a conversation runs and, once it ends, starts CoyoteTime,
 * so new activations are refused for waitTime seconds. If the target is deactivated, this object
 * stops its coroutines and deactivates itself.
 */
using UnityEngine;

namespace NucleusCity
{
    public class InteractableActivator : Activator
    {
        [SerializeField] private Interactable interactable;
        [SerializeField] private float waitTime;
        
        private bool canActivate;
        private bool wasInInteraction;
        
        protected override void Start()
        {
            base.Start();
            canActivate = true;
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
                canActivate = false;
            }
            else if (canActivate == false && wasInInteraction == true)
            {
                StartCoroutine(CoyoteTime());
            }
            wasInInteraction = interactable.PublicInInteraction();
        }

        protected override void Activate()
        {
            if (canActivate)
            {
                interactable.PublicActivate();
            }
        }

        private System.Collections.IEnumerator CoyoteTime()
        {
            yield return new WaitForSeconds(waitTime);
            canActivate = true;
        }
    }
}
