/*
 * Checks interaction, wait and level rules end to end. Each fact starts a fresh engine with
 * Game.Start and edits scene objects or global switches directly where setup needs it. It then
 * plays inputs and asserts on console output, interaction indexes, dialogue text, button labels,
 * the active scene and animator state.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace NucleusCity.Tests
{
    public class RuleTests
    {
        [Fact]
        public void EndWithAnUnknownInteractionKeepsTheCurrentOne()
        {
            Game.Start("Environment");
            Interactable sphere = Game.Named<Interactable>("Sphere");
            // Action 11 of the sphere's first interaction is changed to end by setting an
            // interaction key that no entry uses.
            EndAction bye = (EndAction)sphere.interactions[0].actions[11];
            bye.setInteraction = true;
            bye.newInteraction = 42;
            Game.SphereChoices();
            Game.Key(KeyCode.Alpha3);
            // Console output is captured only around the E press that runs that end action, then
            // restored before the asserts.
            StringWriter log = new StringWriter();
            TextWriter stdout = System.Console.Out;
            System.Console.SetOut(log);
            Game.Key(KeyCode.E);
            System.Console.SetOut(stdout);
            Assert.Contains("SET INTERACTION USING NONEXISTANT KEY!", log.ToString());
            // The bad key leaves the index at 0, while the dialogue still closes.
            Assert.Equal(0, sphere.currentInteraction);
            Assert.Equal("", Game.Lines());
        }

        [Fact]
        public void InterSwitcherSwitchesOnceAtTheNextStart()
        {
            Game.Start("Room");
            Interactable turntable = Game.Named<Interactable>("Turntable");
            Game.WalkTo(2f);
            Game.Key(KeyCode.E);
            Assert.Equal("Turntable: It spins. The record is blank.\n", Game.Lines());
            // Raising the switch mid-dialogue leaves the line already shown; the next two presses
            // close it and start again, now on the switched interaction.
            Game.Manager.globalSwitches.switches["sphereMet"] = true;
            Game.Key(KeyCode.E);
            Game.Key(KeyCode.E);
            Assert.Equal("Turntable: The record hums the sphere's song.\n", Game.Lines());
            Game.Key(KeyCode.E);
            // Back at 0 with the switch still set, the blank line returns, so the switch fired
            // only once.
            turntable.currentInteraction = 0;
            Game.Key(KeyCode.E);
            Assert.Equal("Turntable: It spins. The record is blank.\n", Game.Lines());
        }

        [Fact]
        public void WaitHoldsItsGameTimeAndStopsWhilePaused()
        {
            Game.Start("Environment");
            Game.SphereChoices();
            Game.Key(KeyCode.Alpha2);
            // At 1.5 s the wait is still running; 0.6 s after resuming makes 2.1 s of game time
            // and Continue appears, while counting the 2 s spent paused would have brought it to
            // 3.5 s.
            Engine.Seconds(1.5f);
            Assert.Empty(Game.Buttons());
            Game.Key(KeyCode.Escape);
            Engine.Seconds(2f);
            // Pause menu buttons may show here, but Continue must not.
            Assert.DoesNotContain("Continue", Game.Buttons());
            Game.Click("Resume");
            Engine.Seconds(0.6f);
            Assert.Equal(new[] { "Continue" }, Game.Buttons());
        }

        [Fact]
        public void LevelStateIsRestoredOnlyForASceneSavedBefore()
        {
            Game.Start("Environment");
            // Sphere state changes before leaving; Room was never saved before, so its turntable
            // must still start at 0.
            Game.Named<Interactable>("Sphere").currentInteraction = 1;
            Game.WalkTo(-6f);
            Game.Key(KeyCode.E);
            Engine.Seconds(1f);
            Assert.Equal("Room", Game.Scene);
            Assert.Equal(0, Game.Named<Interactable>("Turntable").currentInteraction);
            Assert.Equal("Fade Out", Game.Named<Animator>("UI").state);
        }
    }
}
