/*
 * Turns the sibling Movement's input into facing and animation. MoveAnimatorUpdate must be called
 * each frame by another component after Start has cached the components. It first updates dir from
 * the sign of move, then rotates the object and plays Idle or Walk. dir keeps its last horizontal
 * value while standing still, so the character idles facing the way it last moved. Up and Down are
 * reached only if another component sets dir.
 */
using UnityEngine;

namespace NucleusCity
{
    public class MoveAnimator : MonoBehaviour
    {
        [System.NonSerialized] public Direction dir;
        private Movement move;
        private Animationer anim;

        [SerializeField] private float iRightRot;
        [SerializeField] private float iLeftRot;
        [SerializeField] private float wRightRot;
        [SerializeField] private float wLeftRot;

        private void Start()
        {
            move = GetComponent<Movement>();
            anim = GetComponent<Animationer>();
        }

        public void MoveAnimatorUpdate()
        {
            DirUpdate();
            AnimUpdate();
        }

        private void DirUpdate()
        {
            // Zero input leaves dir unchanged; positive move, which Movement turns into force
            // toward −x, counts as Right, and negative as Left.
            if (move.move != 0f)
            {
                if (move.move > 0f)
                {
                    dir = Direction.Right;
                }
                else
                {
                    dir = Direction.Left;
                }
            }
        }

        private void AnimUpdate()
        {
            switch (dir)
            {
                case Direction.Down:
                    transform.eulerAngles = Vector3.zero;
                    anim.PlayAnim("Idle");
                    break;
                case Direction.Up:
                    transform.eulerAngles = new Vector3(0f, 180f, 0f);
                    anim.PlayAnim("Idle");
                    break;
                // Idle and walk use separate inspector angles about the Y axis for each side, for
                // example wRightRot while walking right.
                case Direction.Right:
                    if (move.move == 0)
                    {
                        transform.eulerAngles = new Vector3( 0f, iRightRot, 0f);
                        anim.PlayAnim("Idle");
                    }
                    else
                    {
                        transform.eulerAngles = new Vector3( 0f, wRightRot, 0f);
                        anim.PlayAnim("Walk");
                    }
                    break;
                case Direction.Left:
                    if (move.move == 0)
                    {
                        transform.eulerAngles = new Vector3(0f, iLeftRot, 0f);
                        anim.PlayAnim("Idle");
                    }
                    else
                    {
                        transform.eulerAngles = new Vector3(0f, wLeftRot, 0f);
                        anim.PlayAnim("Walk");
                    }
                    break;
                default:
                    anim.PlayAnim("Idle");
                    break;
            }
        }
    }
}
