/*
 * Turns input into player movement, facing and footstep sound while the game is not paused. Start
 * gathers the manager's input and this object's movement and animator components. Update copies
 * the move axis and up/down facing into them, refreshes the animator and footsteps, and asks the
 * manager to check the player position on the first six frames. FixedUpdate applies movement only
 * once five frames have been counted and while CanMoveSwitch allows it.
 */
using UnityEngine;

namespace NucleusCity
{
    public class Player : MonoBehaviour
    {
        private GameManager manager;
        private InputManager input;
        private Movement move;
        private MoveAnimator moveAnim;
        [SerializeField] private Audioer stepsAudio;
        private bool takeInput, canMove;
        /// <summary>
        /// Counts unpaused Update frames up to 6, gating both the early position checks and the
        /// start of movement.
        /// </summary>
        private int frames;

        // Start is called before the first frame update
        void Start()
        {
            manager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
            input = manager.input;
            move = GetComponent<Movement>();
            moveAnim = GetComponent<MoveAnimator>();
            takeInput = true;
            canMove = true;
            frames = 0;
        }

        // Update is called once per frame
        void Update()
        {
            if(!manager.paused)
            {
                if(takeInput)
                {
                    InputUpdate();
                }
                moveAnim.MoveAnimatorUpdate();
                AudioUpdate();
                // CheckPlayerPos runs with frames at 0 through 5, six calls in all; after that
                // frames stays at 6 and the check stops.
                if(frames < 6)
                {
                    manager.CheckPlayerPos();
                    frames++;
                }
            }
        }

        private void FixedUpdate()
        {
            // Movement waits until Update has counted at least five frames, so physics steps
            // before that do nothing.
            if(!manager.paused && frames >= 5 && canMove)
            {
                MoveFixedUpdate();
            }
        }

        private void InputUpdate()
        {
            move.move = input.moveAxis;
            // Only up and down set the facing here; horizontal input reaches Movement only through
            // the axis.
            if(input.down == true)
            {
                moveAnim.dir = Direction.Down;
            }
            else if(input.up == true)
            {
                moveAnim.dir = Direction.Up;
            }
        }

        private void AudioUpdate()
        {
            // Footsteps play while the movement force is nonzero and movement is allowed, and stop
            // otherwise.
            if(move.force != 0 && canMove)
            {
                if(!stepsAudio.IsPlaying())
                {
                    stepsAudio.PlayAudio(false);
                }   
            }
            else if(stepsAudio.IsPlaying())
            {
                stepsAudio.StopAudio();
            }
        }

        public void FootstepsAudioChange(AudioClip clip)
        {
            // The comparison is made before ChangeAudio so it checks against the clip that was in
            // use.
            bool same = stepsAudio.SameAudioCheck(clip);
            stepsAudio.ChangeAudio(clip);
            // A playing loop is restarted only when the clip really changed; a stopped one is left
            // for AudioUpdate to start.
            if(stepsAudio.IsPlaying() && !same)
            {
                stepsAudio.StopAudio();
                stepsAudio.PlayAudio(false);
            }
        }

        private void MoveFixedUpdate()
        {
            move.Move();
        }

        public void CanMoveSwitch(bool can)
        {
            takeInput = can;
            canMove = can;
            // Clears the last input axis so Movement holds no leftover value when control is
            // switched.
            move.move = 0;
        }

        public Direction GetPlayerDir()
        {
            return moveAnim.dir;
        }
    }
}
