using NucleusCity.Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace NucleusCity.Tests
{
    public class FeatureTests
    {
        [Fact]
        public void Walk()
        {
            Game.Start("Environment");
            Engine.Press(KeyCode.D);
            Engine.Frames(30);
            Assert.True(Game.Player.transform.position.x < -0.5f);
            Assert.Equal("Walk", Game.Player.GetComponent<Animationer>().GetAnim());
            Assert.Equal(Direction.Right, Game.Player.GetPlayerDir());
            Assert.True(Game.Playing("Steps"));
            Engine.Release(KeyCode.D);
            Engine.Frames(2);
            Assert.Equal("Idle", Game.Player.GetComponent<Animationer>().GetAnim());
            Assert.False(Game.Playing("Steps"));
            Game.Key(KeyCode.W);
            Assert.Equal(Direction.Up, Game.Player.GetPlayerDir());
        }

        [Fact]
        public void Talk()
        {
            Game.Start("Environment");
            Game.WalkTo(3f);
            Game.Key(KeyCode.E);
            Assert.Equal("Mysterious Sphere: Hmmmmm.\n", Game.Lines());
            Assert.Equal(new[] { "Continue" }, Game.Buttons());
            float x = Game.Player.transform.position.x;
            Game.Key(KeyCode.D, 30);
            Assert.Equal(x, Game.Player.transform.position.x, 2);
            Game.Click("Continue");
            Assert.EndsWith("Jonathan Stevens: A floating sphere. Of course.\n", Game.Lines());
            Game.Key(KeyCode.Alpha3);
            Assert.Equal(new[] { "End" }, Game.Buttons());
            Game.Key(KeyCode.Return);
            Assert.Equal("", Game.Lines());
            Assert.Empty(Game.Buttons());
            Engine.Press(KeyCode.D);
            Engine.Frames(30);
            Assert.True(Game.Player.transform.position.x < x - 0.5f);
            Assert.True(Game.Playing("Steps (hum)"));
        }

        [Fact]
        public void Choose()
        {
            Game.Start("Environment");
            Game.SphereChoices();
            Assert.Equal(new[] { "> 1. Who are you?", "2. Sing for me.", "3. Bye." }, Game.Buttons());
            Game.Key(KeyCode.Alpha4);
            Assert.Equal(3, Game.Buttons().Count);
            Game.Key(KeyCode.DownArrow);
            Assert.Equal(new[] { "1. Who are you?", "> 2. Sing for me.", "3. Bye." }, Game.Buttons());
            Game.Key(KeyCode.E);
            Assert.EndsWith("Sing for me.\n", Game.Lines());
            Assert.True(Game.Playing("Hum"));
            Engine.Seconds(2.1f);
            Game.Key(KeyCode.E);
            Game.Key(KeyCode.E);
            Game.Key(KeyCode.E);
            Game.Key(KeyCode.E);
            Game.Click("Choice3");
            Assert.EndsWith("Bye.\n", Game.Lines());
        }

        [Fact]
        public void BranchAndEffects()
        {
            Game.Start("Environment");
            Interactable sphere = Game.Named<Interactable>("Sphere");
            Game.SphereChoices();
            Game.Key(KeyCode.Alpha1);
            Assert.True(sphere.interVars["askedName"]);
            Assert.Equal("Glow", sphere.anims[0].GetAnim());
            Game.Key(KeyCode.E);
            Assert.True(Game.Manager.globalSwitches.switches["sphereMet"]);
            Game.Key(KeyCode.E);
            Assert.Equal(1, sphere.currentInteraction);
            Game.Key(KeyCode.E);
            Game.Key(KeyCode.E);
            Assert.EndsWith("Go and listen to the record next door.\n", Game.Lines());
            Game.Key(KeyCode.E);
            Game.Manager.globalSwitches.switches["heardRecord"] = true;
            Game.Key(KeyCode.E);
            Game.Key(KeyCode.E);
            Assert.EndsWith("You heard my song. Now I can go.\n", Game.Lines());
            Game.Key(KeyCode.E);
            Assert.False(sphere.gameObject.activeSelf);
        }

        [Fact]
        public void SecondTrigger()
        {
            Game.Start("Environment");
            Game.WalkTo(6f);
            Game.Key(KeyCode.E);
            Assert.Equal("Mysterious Sphere: Hmmmmm.\n", Game.Lines());
            Game.Key(KeyCode.E);
            Game.Key(KeyCode.Alpha3);
            Game.Key(KeyCode.E);
            Game.Key(KeyCode.E);
            Assert.Equal("", Game.Lines());
            Engine.Seconds(1.1f);
            Game.Key(KeyCode.E);
            Assert.Equal("Mysterious Sphere: Hmmmmm.\n", Game.Lines());
            Game.Named<Interactable>("Sphere").gameObject.SetActive(false);
            Engine.Frame();
            Assert.Null(Game.Named<InteractableActivator>("Sphere (far side)"));
        }

        [Fact]
        public void ChangeLevelAndComeBack()
        {
            Game.Start("Environment");
            Game.SphereChoices();
            Game.Key(KeyCode.Alpha1);
            Game.Key(KeyCode.E);
            Game.Key(KeyCode.E);
            LevelManager level = Object.FindObjectOfType<LevelManager>();
            level.activableObjects[0].SetActive(false);
            Game.WalkTo(-6f);
            AudioSource music = Game.Manager.GetComponent<AudioSource>();
            float musicTime = music.time;
            Game.Key(KeyCode.E);
            Assert.True(Game.Playing("Door"));
            Assert.Equal("Fade In", Game.Named<Animator>("UI").state);
            Engine.Seconds(0.6f);
            Assert.Equal("Environment", Game.Scene);
            Engine.Seconds(0.3f);
            Assert.Equal("Room", Game.Scene);
            Assert.Equal(-2f, Game.Player.transform.position.x, 1);
            Assert.Equal("Fade Out", Game.Named<Animator>("UI").state);
            Assert.True(music.isPlaying && music.time > musicTime);
            Engine.Seconds(2f);
            float recordTime = Game.Named<AudioSource>("Turntable").time;
            Game.WalkTo(-4f);
            Game.Key(KeyCode.E);
            Engine.Seconds(1f);
            Assert.Equal("Environment", Game.Scene);
            Assert.Equal(-4f, Game.Player.transform.position.x, 1);
            level = Object.FindObjectOfType<LevelManager>();
            Assert.False(level.activableObjects[0].activeSelf);
            Assert.Equal(1, level.interactables[0].currentInteraction);
            Assert.True(level.interactables[0].interVars["askedName"]);
            Assert.Equal("Glow", level.animationers[0].GetAnim());
            Game.WalkTo(-6f);
            Game.Key(KeyCode.E);
            Engine.Seconds(1f);
            Assert.True(Game.Named<AudioSource>("Turntable").time > recordTime);
        }

        [Fact]
        public void Pause()
        {
            Game.Start("Environment");
            Game.Key(KeyCode.Escape);
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(new[] { "Resume", "Settings", "Main Menu", "Quit" }, Game.Buttons());
            Game.Key(KeyCode.D, 30);
            Assert.Equal(0f, Game.Player.transform.position.x);
            Game.Click("Settings");
            Assert.NotNull(Game.Named<UnityEngine.UI.Slider>("Music"));
            Assert.Empty(Game.Buttons());
            Game.Key(KeyCode.Escape);
            Assert.Equal(4, Game.Buttons().Count);
            Game.Click("Resume");
            Assert.Equal(1f, Time.timeScale);
            Assert.Empty(Game.Buttons());
            Game.Key(KeyCode.Escape);
            Game.Click("Main Menu");
            Assert.Equal("Main Menu", Game.Scene);
            Game.Click("Play");
            Engine.Seconds(0.2f);
            Assert.Single(Object.FindObjectsOfType<GameManager>());
            Assert.StartsWith("Introspection:", Game.Lines());
            Game.Key(KeyCode.Escape);
            Game.Click("Quit");
            Assert.True(Application.quitRequested);
        }

        [Fact]
        public void Volume()
        {
            Game.Start("Environment");
            Game.Key(KeyCode.Escape);
            Game.Click("Settings");
            Game.Named<UnityEngine.UI.Slider>("Music").value = 0.5f;
            Game.Named<UnityEngine.UI.Slider>("SFX").value = 0.1f;
            Scenes.mixer.GetFloat("musicVolume", out float music);
            Scenes.mixer.GetFloat("sfxVolume", out float sfx);
            Assert.Equal(-6.02f, music, 2);
            Assert.Equal(-20f, sfx, 2);
            Scenes.mixer.SetFloat("musicVolume", 0f);
            Game.Start("Main Menu", Game.prefsFile);
            Scenes.mixer.GetFloat("musicVolume", out music);
            Assert.Equal(-6.02f, music, 2);
            Game.Click("Settings");
            Assert.Equal(0.5f, Game.Named<UnityEngine.UI.Slider>("Music").value);
            Game.Named<UnityEngine.UI.Slider>("SFX").value = 0.01f;
            Game.Start("Environment", Game.prefsFile);
            Game.Key(KeyCode.Escape);
            Game.Click("Settings");
            Assert.Equal(0.01f, Game.Named<UnityEngine.UI.Slider>("SFX").value);
            Scenes.mixer.GetFloat("sfxVolume", out sfx);
            Assert.Equal(-40f, sfx, 2);
        }

        [Fact]
        public void MainMenu()
        {
            Game.Start("Main Menu");
            Assert.Equal(new[] { "Play", "Settings", "Quit" }, Game.Buttons());
            Game.Click("Settings");
            Assert.Equal(new[] { "Back" }, Game.Buttons());
            Assert.Equal("Spinny", Game.Named<Animator>("Camera").state);
            Game.Click("Back");
            Game.Click("Play");
            Assert.Equal("Intro", Game.Scene);
            Game.Start("Main Menu");
            Game.Click("Quit");
            Assert.True(Application.quitRequested);
        }

        [Fact]
        public void Intro()
        {
            Game.Start("Intro");
            Assert.Equal("Introspection: Another night in Nucleus City.\n", Game.Lines());
            Game.Key(KeyCode.E);
            Game.Key(KeyCode.E);
            Assert.Equal("", Game.Lines());
            AudioSource music = Game.Manager.GetComponent<AudioSource>();
            float volume = music.volume;
            Engine.Seconds(1f);
            Assert.True(music.volume < volume - 0.1f);
            Assert.Equal("Intro", Game.Scene);
            Engine.Seconds(1.7f);
            Assert.Equal("Environment", Game.Scene);
            Assert.Equal(0f, Game.Player.transform.position.x);
            Assert.True(Game.Playing("interior") && music.time < 0.5f);
        }

        [Fact]
        public void Ending()
        {
            Engine.Reset(System.IO.Path.GetTempFileName());
            Engine.RegisterScene("Ending", () => new GameObject("Ending").AddComponent<YetAnotherEndingHack>());
            SceneManager.LoadScene("Ending");
            Engine.Seconds(98.5f);
            Assert.False(Application.quitRequested);
            Engine.Seconds(1f);
            Assert.True(Application.quitRequested);
        }

        [Fact]
        public void SceneData()
        {
            Interactable inter = new GameObject("Thing").AddComponent<Interactable>();
            Interaction talk = new Interaction("Talk");
            talk.actions.Add(1, new EndAction(1, 1));
            inter.interactions.Add(3, talk);
            inter.interVars.Add("met", true);
            inter.OnBeforeSerialize();
            talk.OnBeforeSerialize();
            Interactable copy = new GameObject("Copy").AddComponent<Interactable>();
            copy.interKeys = inter.interKeys;
            copy.interValues = inter.interValues;
            copy.interVarKeys = inter.interVarKeys;
            copy.interVarValues = inter.interVarValues;
            copy.OnAfterDeserialize();
            talk.actions.Clear();
            talk.OnAfterDeserialize();
            Assert.Same(talk, copy.interactions[3]);
            Assert.True(copy.interVars["met"]);
            Assert.IsType<EndAction>(talk.actions[1]);
            Assert.IsType<DialogueAction>(talk.actions[0]);
        }
    }
}
