/*
 * Builds every scene of the game in code. Register hands the engine four scene names, each paired
 * with a builder method that creates GameObjects, adds the game's components and fills their
 * fields, private ones by name through Engine.Set. Intro builds the GameManager object with its
 * input, UI, dialogue, pause and music parts. Environment and Room each build a player,
 * interactables whose interactions are numbered action graphs, a door to the other scene and a
 * LevelManager with bounds and spawn points. The helpers at the bottom build the repeated pieces:
 * trigger boxes, buttons, sliders, and audio and animation wrappers.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

namespace NucleusCity.Example
{
    // The game's scenes, built in code as their scene files would hold them. Clips are blank placeholders.
    public static class Scenes
    {
        /// <summary>
        /// The menu and the GameManager share this one mixer, and Program reads its musicVolume and
        /// sfxVolume parameters.
        /// </summary>
        public static readonly AudioMixer mixer = new AudioMixer { name = "Mixer" };
        /// <summary>
        /// Clip lengths are in seconds. A non-looping AudioSource stops once its time reaches the
        /// length, and a looping one wraps back to the start.
        /// </summary>
        private static readonly AudioClip steps = new AudioClip("Steps", 0.5f);
        private static readonly AudioClip humSteps = new AudioClip("Steps (hum)", 0.5f);
        private static readonly AudioClip click1 = new AudioClip("Click 1", 0.1f);
        private static readonly AudioClip click2 = new AudioClip("Click 2", 0.1f);
        private static readonly AudioClip door = new AudioClip("Door", 1f);
        private static readonly AudioClip hum = new AudioClip("Hum", 4f);
        private static readonly AudioClip record = new AudioClip("Record", 240f);

        /// <summary>
        /// Program calls this before loading Main Menu. The names given here are the ones passed to
        /// LoadScene and to each door's scene field.
        /// </summary>
        public static void Register()
        {
            Engine.RegisterScene("Main Menu", MainMenuScene);
            Engine.RegisterScene("Intro", IntroScene);
            Engine.RegisterScene("Environment", EnvironmentScene);
            Engine.RegisterScene("Room", RoomScene);
        }

        private static void MainMenuScene()
        {
            // The camera animator is given only to the settings hack.
            Animator camAnim = New("Camera").AddComponent<Animator>();
            GameObject menu = New("Menu");
            MenuSettingsHack hack = menu.AddComponent<MenuSettingsHack>();
            Quit quit = menu.AddComponent<Quit>();
            MainMenu mainMenu = menu.AddComponent<MainMenu>();
            GameObject menuButtons = New("Menu Buttons", menu);
            GameObject settingsButtons = New("Settings Buttons", menu);
            // The settings panel starts inactive, so its children are inactive in the hierarchy as
            // well. Until Settings is clicked, only Play, Settings and Quit are found or printed.
            settingsButtons.SetActive(false);
            NewButton("Play", menuButtons, mainMenu.Play);
            NewButton("Settings", menuButtons, () => hack.MakeSettings(true));
            NewButton("Quit", menuButtons, quit.DoTheNeedful);
            // NewSlider drops the slider's value when it calls the handler. That is why both
            // sliders are also set into the hack's musicSlider and sfxSlider fields, where it can
            // read them.
            Slider music = NewSlider("Music", settingsButtons, hack.SetMusicVolume);
            Slider sfx = NewSlider("SFX", settingsButtons, hack.SetSFXVolume);
            NewButton("Back", settingsButtons, () => hack.MakeSettings(false));
            // Field names here must match the hack's own field names exactly, because Set writes
            // fields by name.
            Set(hack, ("camAnim", camAnim), ("mixer", mixer), ("musicSlider", music), ("sfxSlider", sfx),
                ("menuButtons", menuButtons), ("settingsButtons", settingsButtons));
        }

        private static void IntroScene()
        {
            GameObject gm = New("GameManager");
            gm.tag = "GameManager";
            InputManager input = gm.AddComponent<InputManager>();
            GameManager manager = gm.AddComponent<GameManager>();
            GlobalSwitches switches = gm.AddComponent<GlobalSwitches>();
            // Both global switches start false. Meeting the sphere sets sphereMet, the turntable's
            // "Song" interaction sets heardRecord, and the sphere's second interaction branches on
            // heardRecord.
            switches.switches.Add("sphereMet", false);
            switches.switches.Add("heardRecord", false);
            LevelDataManager levelData = gm.AddComponent<LevelDataManager>();
            levelData.manager = manager;
            PauseManager pauseManager = gm.AddComponent<PauseManager>();
            VolumeSettings volume = gm.AddComponent<VolumeSettings>();
            MusicManager music = gm.AddComponent<MusicManager>();
            music.audioSource = gm.AddComponent<AudioSource>();
            music.audioSource.loop = true;
            music.audioSource.volume = 0.41f;
            // Each name is set as a MusicManager field of the same name, holding a 120-second clip
            // also named the same.
            foreach (string clip in new[] { "arthurOffice", "homeSweetHome", "interior", "intExt", "garage", "intro", "interBed" })
            {
                Set(music, (clip, new AudioClip(clip, 120f)));
            }
            Set(pauseManager, ("manager", manager));
            Set(volume, ("manager", manager));

            GameObject uiObj = New("UI", gm);
            UI ui = uiObj.AddComponent<UI>();
            ui.diaUI = uiObj.AddComponent<DialogueUI>();
            // The interface click sound uses click1, which is also passed to the UI as button1.
            ui.interfaceAudio = NewAudioer(uiObj, click1);
            GameObject dialogue = New("Dialogue", uiObj);
            TextMeshProUGUI lines = New("Lines", dialogue).AddComponent<TextMeshProUGUI>();
            // The continue button gets no listener here; it is handed to DialogueUI through its
            // fields.
            Button continueButton = NewButton("Continue", dialogue, null);
            List<Button> choiceButtons = new List<Button>();
            List<TextMeshProUGUI> choiceTexts = new List<TextMeshProUGUI>();
            // Five choice buttons, Choice1 to Choice5, all start hidden. When shown, their object
            // names are what the click command matches, as in "click choice2".
            for (int i = 1; i <= 5; i++)
            {
                Button choice = NewButton("Choice" + i, dialogue, null);
                choice.gameObject.SetActive(false);
                choiceButtons.Add(choice);
                choiceTexts.Add(choice.GetComponent<TextMeshProUGUI>());
            }
            continueButton.gameObject.SetActive(false);
            Set(ui.diaUI, ("lines", lines), ("continueButton", continueButton), ("continueText", continueButton.GetComponent<TextMeshProUGUI>()),
                ("choiceButtons", choiceButtons), ("choiceTexts", choiceTexts));
            Set(ui, ("dialogue", dialogue), ("anim", NewAnimationer(uiObj)), ("button1", click1), ("button2", click2));

            GameObject pauseObj = New("PauseUI", gm);
            PauseUI pauseUI = pauseObj.AddComponent<PauseUI>();
            GameObject pauseMenu = New("Pause Menu", pauseObj);
            NewButton("Resume", pauseMenu, pauseUI.Resume);
            NewButton("Settings", pauseMenu, pauseUI.Settings);
            NewButton("Main Menu", pauseMenu, pauseUI.MainMenu);
            NewButton("Quit", pauseMenu, pauseUI.QuitIt);
            GameObject settingsMenu = New("Pause Settings", pauseObj);
            Slider musicSlider = NewSlider("Music", settingsMenu, pauseUI.SetMusicVolume);
            Slider sfxSlider = NewSlider("SFX", settingsMenu, pauseUI.SetSFXVolume);
            // Both pause panels start hidden, so their buttons stay out of Print and out of the
            // click command until they are activated.
            pauseMenu.SetActive(false);
            settingsMenu.SetActive(false);
            Set(pauseUI, ("pauseMenu", pauseMenu), ("settingsMenu", settingsMenu), ("musicSlider", musicSlider), ("sfxSlider", sfxSlider));

            // Public references are assigned directly, while the ones set through Set below are
            // written by name.
            manager.input = input;
            manager.ui = ui;
            manager.charManager = gm.AddComponent<CharacterManager>();
            manager.globalSwitches = switches;
            manager.pauseManager = pauseManager;
            manager.volume = volume;
            manager.audioMixer = mixer;
            Set(manager, ("levelDataManager", levelData), ("musicManager", music), ("pauseUI", pauseUI));

            // The intro interactable sits at x=0. Action 0 plays two lines and, through outcomeID
            // 1, leads to action 1, which ends the interaction. Outcome ids name the key of the
            // next action, and NewInteraction keys each action by its id.
            Interactable intro = NewInteractable("Intro", 0f,
                NewInteraction("Intro",
                    new DialogueAction(0, 0) { outcomeID = 1, dialogues = {
                        new Dialogue(Character.Introspection, "Another night in Nucleus City."),
                        new Dialogue(Character.Jonathan_Stevens, "I should get some air.") } },
                    new EndAction(1, 1)));
            // IntroHack is given the manager, the music AudioSource and this interactable.
            IntroHack introHack = intro.gameObject.AddComponent<IntroHack>();
            Set(introHack, ("manager", manager), ("audioer", music.audioSource), ("inter", intro));
            // No spawn values are passed, so playerSpawns is an empty array, and noPlayer is set
            // on this level.
            NewLevel(MusicTrack.Intro, new[] { intro }, new GameObject[0], new Animationer[0]).noPlayer = true;
        }

        private static void EnvironmentScene()
        {
            Player player = NewPlayer();
            // The sphere is at x=3. In interaction 0, "Who are you?" runs 2 (askedName on), 3
            // (Glow on anims[0]), 4, 8 (sphereMet on) and 9; with askedName true this ends at 10
            // and switches to interaction 1. "Sing for me." runs 5 (audio on), 6 (a 2 s wait), 7,
            // 8 and 9, then ends at 11 with the interaction unchanged. "Bye." jumps straight to 9.
            // Interaction 1 plays a line, then with heardRecord on runs 2, 4 (audio off) and ends
            // at 6 with destroyInteractable set; otherwise it runs 3 and ends at 5.
            Interactable sphere = NewInteractable("Sphere", 3f,
                NewInteraction("First meeting",
                    new DialogueAction(0, 0) { outcomeID = 1, dialogues = {
                        new Dialogue(Character.Mysterious_Sphere, "Hmmmmm."),
                        new Dialogue(Character.Jonathan_Stevens, "A floating sphere. Of course.") } },
                    new ChoiceAction(1, 1) { choices = {
                        new Choice(0) { text = "Who are you?", outcomeID = 2 },
                        new Choice(1) { text = "Sing for me.", outcomeID = 5 },
                        new Choice(2) { text = "Bye.", outcomeID = 9 } } },
                    new SetInterVar(2, 2) { interVar = "askedName", onOff = true, outcomeID = 3 },
                    new AnimAction(3, 3) { animator = 0, anim = "Glow", outcomeID = 4 },
                    new DialogueAction(4, 4) { outcomeID = 8, dialogues = {
                        new Dialogue(Character.Mysterious_Sphere, "I am what hums beneath the city.") } },
                    new AudAction(5, 5) { onOff = true, outcomeID = 6 },
                    new WaitAction(6, 6) { waitTime = 2f, outcomeID = 7 },
                    new DialogueAction(7, 7) { outcomeID = 8, dialogues = {
                        new Dialogue(Character.Mysterious_Sphere, "La la laaa.") } },
                    new SetSwitch(8, 8) { whichSwitch = "sphereMet", onOff = true, outcomeID = 9 },
                    new SwitchInterVar(9, 9) { interVar = "askedName", trueOutcomeID = 10, falseOutcomeID = 11 },
                    new EndAction(10, 10) { setInteraction = true, newInteraction = 1 },
                    new EndAction(11, 11)),
                NewInteraction("Again",
                    new DialogueAction(0, 0) { outcomeID = 1, dialogues = {
                        new Dialogue(Character.Mysterious_Sphere, "You again.") } },
                    new SwitchSwitch(1, 1) { whichSwitch = "heardRecord", trueOutcomeID = 2, falseOutcomeID = 3 },
                    new DialogueAction(2, 2) { outcomeID = 4, dialogues = {
                        new Dialogue(Character.Mysterious_Sphere, "You heard my song. Now I can go.") } },
                    new DialogueAction(3, 3) { outcomeID = 5, dialogues = {
                        new Dialogue(Character.Mysterious_Sphere, "Go and listen to the record next door.") } },
                    new AudAction(4, 4) { onOff = false, outcomeID = 6 },
                    new EndAction(5, 5),
                    new EndAction(6, 6) { destroyInteractable = true }));
            // Interaction variables live in two parallel lists. Index 0 pairs askedName with
            // false, and SetInterVar and SwitchInterVar refer to it by name.
            sphere.interVarKeys.Add("askedName");
            sphere.interVarValues.Add(false);
            // AnimAction's animator 0 refers to this first entry of anims, and howManyAnims
            // matches the list's count of 1.
            sphere.anims.Add(NewAnimationer(sphere.gameObject));
            sphere.hasAnim = true;
            sphere.howManyAnims = 1;
            // The sphere's Audioer holds the Hum clip, which the two AudActions switch on and off.
            sphere.audioer = NewAudioer(sphere.gameObject, hum);
            sphere.hasAudio = true;
            // Adding this listener to endEvent makes the player's footsteps switch to the humSteps
            // clip.
            sphere.endEvent.AddListener(() => player.FootstepsAudioChange(humSteps));

            // The far-side trigger is 1 wide at x=6, beyond the sphere. Its InteractableActivator
            // is given the sphere and a waitTime of 1.
            GameObject farSide = New("Sphere (far side)", null, 6f);
            Trigger(farSide, 1f);
            Set(farSide.AddComponent<InteractableActivator>(), ("interactable", sphere), ("waitTime", 1f));

            // This door at x=-6 loads Room at spawn 0, which Room places at x=-2. Room's door
            // returns to spawn 1 here, the second value below, x=-4, so the player arrives near
            // this door rather than at x=0.
            NewDoor("Door", -6f, "Room", 0);
            // The sphere is passed both as the level's only interactable and as its only activable
            // object, and its anims list becomes the level's animationers.
            NewLevel(MusicTrack.Interior, new[] { sphere }, new[] { sphere.gameObject }, sphere.anims.ToArray(), 0f, -4f);
        }

        private static void RoomScene()
        {
            NewPlayer();
            Interactable turntable = NewInteractable("Turntable", 2f,
                NewInteraction("Blank",
                    new DialogueAction(0, 0) { outcomeID = 1, dialogues = {
                        new Dialogue(Character.Turntable, "It spins. The record is blank.") } },
                    new EndAction(1, 1)),
                NewInteraction("Song",
                    new DialogueAction(0, 0) { outcomeID = 1, dialogues = {
                        new Dialogue(Character.Turntable, "The record hums the sphere's song.") } },
                    new SetSwitch(1, 1) { whichSwitch = "heardRecord", onOff = true, outcomeID = 2 },
                    new EndAction(2, 2)));
            // This pairs the global switch sphereMet with interaction index 1, "Song", the only
            // turntable interaction that sets heardRecord.
            turntable.interSwitches.Add(new InterSwitcher { whichSwitch = "sphereMet", whichInteraction = 1 });
            AudioSource recordSource = turntable.gameObject.AddComponent<AudioSource>();
            recordSource.clip = record;
            // Looping makes the 240-second record clip wrap to the start instead of stopping.
            recordSource.loop = true;
            recordSource.playOnAwake = true;
            Set(turntable.gameObject.AddComponent<TurntableTracker>(), ("turntable", recordSource));

            NewDoor("Door", -4f, "Environment", 1);
            // There is a single spawn, id 0, at x=-2, which is the spawnID the Environment door
            // uses.
            NewLevel(MusicTrack.Interior, new[] { turntable }, new GameObject[0], new Animationer[0], -2f);
        }

        /// <summary>
        /// The player's BoxCollider is not a trigger, so Print's Around list leaves the player out.
        /// The footsteps AudioSource sits on a child object named Footsteps.
        /// </summary>
        private static Player NewPlayer()
        {
            GameObject obj = New("Player");
            obj.tag = "Player";
            obj.AddComponent<Rigidbody>().drag = 20f;
            obj.AddComponent<BoxCollider>();
            Set(obj.AddComponent<Movement>(), ("speed", 100f));
            Set(obj.AddComponent<MoveAnimator>(), ("iRightRot", 120f), ("iLeftRot", 240f), ("wRightRot", 90f), ("wLeftRot", 270f));
            NewAnimationer(obj);
            Player player = obj.AddComponent<Player>();
            Set(player, ("stepsAudio", NewAudioer(New("Footsteps", obj), steps)));
            return player;
        }

        /// <summary>
        /// Interactions are keyed by their position, so the first is 0 and the next 1;
        /// newInteraction and whichInteraction use these indexes. The object gets a trigger 2 wide.
        /// </summary>
        private static Interactable NewInteractable(string name, float x, params Interaction[] interactions)
        {
            GameObject obj = New(name, null, x);
            Trigger(obj, 2f);
            Interactable inter = obj.AddComponent<Interactable>();
            // endEvent is created here so that listeners, such as the sphere's footsteps swap, can
            // be added to it.
            inter.endEvent = new UnityEvent();
            for (int i = 0; i < interactions.Length; i++)
            {
                inter.interKeys.Add(i);
                inter.interValues.Add(interactions[i]);
            }
            return inter;
        }

        /// <summary>
        /// Keys come from each action's id, while highestKey is the count minus one. The two agree
        /// only when ids run from 0 to n-1 in order, as every interaction in this file does.
        /// </summary>
        private static Interaction NewInteraction(string name, params Action[] actions)
        {
            Interaction interaction = new Interaction(name);
            foreach (Action action in actions)
            {
                interaction.actKeys.Add(action.id);
                interaction.actValues.Add(action);
            }
            interaction.highestKey = actions.Length - 1;
            return interaction;
        }

        private static void NewDoor(string name, float x, string scene, int spawnID)
        {
            GameObject obj = New(name, null, x);
            Trigger(obj, 2f);
            // The door gets a 2-wide trigger, the target scene and spawn id, newMusic false and an
            // Audioer with the Door clip in its audior field.
            Set(obj.AddComponent<LevelChanger>(), ("scene", scene), ("spawnID", spawnID), ("newMusic", false), ("audior", NewAudioer(obj, door)));
        }

        /// <summary>
        /// Every level has bounds of -10 to 10. Each spawn value becomes an object named "Spawn i"
        /// at that x, and its array index is the spawn id that doors use.
        /// </summary>
        private static LevelManager NewLevel(MusicTrack track, Interactable[] interactables, GameObject[] activables, Animationer[] animationers, params float[] spawns)
        {
            LevelManager level = New("Level").AddComponent<LevelManager>();
            level.minX = -10f;
            level.maxX = 10f;
            level.musicTrack = track;
            level.interactables = interactables;
            level.activableObjects = activables;
            level.animationers = animationers;
            level.playerSpawns = new Transform[spawns.Length];
            for (int i = 0; i < spawns.Length; i++)
            {
                level.playerSpawns[i] = New("Spawn " + i, null, spawns[i]).transform;
            }
            return level;
        }

        /// <summary>
        /// Only x varies between objects. A parent does not move its child; it matters for
        /// activeInHierarchy, so hiding a parent hides its children.
        /// </summary>
        private static GameObject New(string name, GameObject parent = null, float x = 0f)
        {
            GameObject obj = new GameObject(name);
            obj.transform.position = new Vector3(x, 0f, 0f);
            if (parent != null)
            {
                obj.transform.SetParent(parent.transform);
            }
            return obj;
        }

        /// <summary>
        /// Each trigger is a box width by 1 by 1, and Print lists every active trigger by name.
        /// </summary>
        private static void Trigger(GameObject obj, float width)
        {
            BoxCollider trigger = obj.AddComponent<BoxCollider>();
            trigger.isTrigger = true;
            trigger.size = new Vector3(width, 1f, 1f);
        }

        private static Button NewButton(string name, GameObject parent, UnityAction click)
        {
            GameObject obj = New(name, parent);
            obj.AddComponent<TextMeshProUGUI>().text = name;
            Button button = obj.AddComponent<Button>();
            if (click != null)
            {
                button.onClick.AddListener(click);
            }
            return button;
        }

        /// <summary>
        /// The value starts at 1 before the listener is added, so the initial value triggers no
        /// call. Later changes call changed with no argument, and the handler has to read the
        /// slider itself.
        /// </summary>
        private static Slider NewSlider(string name, GameObject parent, UnityAction changed)
        {
            Slider slider = New(name, parent).AddComponent<Slider>();
            slider.value = 1f;
            slider.onValueChanged.AddListener(value => changed());
            return slider;
        }

        /// <summary>
        /// The AudioSource and the Audioer share one object, and the Audioer gets the source
        /// through its audioSource field.
        /// </summary>
        private static Audioer NewAudioer(GameObject obj, AudioClip clip)
        {
            AudioSource source = obj.AddComponent<AudioSource>();
            source.clip = clip;
            Audioer audioer = obj.AddComponent<Audioer>();
            Set(audioer, ("audioSource", source));
            return audioer;
        }

        private static Animationer NewAnimationer(GameObject obj)
        {
            Animationer anim = obj.AddComponent<Animationer>();
            Set(anim, ("animator", obj.AddComponent<Animator>()));
            return anim;
        }

        /// <summary>
        /// Applies the name and value pairs in the order given, each through Engine.Set.
        /// </summary>
        private static void Set(object target, params (string field, object value)[] fields)
        {
            foreach ((string field, object value) in fields)
            {
                Engine.Set(target, field, value);
            }
        }
    }
}
