/*
 * Declares enums shared across the game: numbered music tracks, four facing directions, the kinds
 * of scripted action, and a list of named characters and objects.
 */
namespace NucleusCity
{
    /// <summary>
    /// Track values start at 1, so a default MusicTrack value of 0 matches no named track.
    /// </summary>
    public enum MusicTrack {ArthurOffice = 1, HomeSweetHome = 2, Interior = 3, InteriorExterior = 4, Garage = 5, Intro = 6, InteriorBedroom = 7}

    public enum Direction { Down, Up, Right, Left };

    [System.Serializable]
    public enum ActionType { Dialogue, Choice, End, Anim, Audio, SetInterVar, SwitchInterVar, SetSwitch, SwitchSwitch, Wait };

    /// <summary>
    /// Values are implicit and count from 0 in declaration order, so inserting a name shifts every
    /// later value.
    /// </summary>
    public enum Character { 
        Jonathan_Stevens,
        Mysterious_Sphere,
        Arthur_Hanks,
        Arthur_Posters,
        Arthur_Portrait,
        Womanhood_Poster,
        POWER_Poster,
        PinkGirl_Poster,
        Binn,
        Michel,
        Mercus,
        Karl,
        Frec,
        Buck,
        Lick_Snitty,
        Mick_Ratback,
        Bill_Spithers,
        Gill_Spithers,
        Perception,
        Aiden_Rivers,
        Jackal,
        Chase_Mayweather,
        Shitty_Medal,
        Blaggy_Raggy,
        Eyes_Under_Covers,
        Pierre,
        Introspection,
        Gertrude_West,
        Lindsey_Shorter,
        Bag,
        Mill_Frilby,
        Max_Blast,
        Strange_Plushie,
        Moses,
        Library_Bookshelf,
        Turntable,
        Tim_Lap,
        Gregory,
        Vermilion_Lapsy,
        Redner_Brockner,
        Bell_Guy,
        Trash_Cans,
        Arthur_Books,
        Main_Books,
        Task_Board
    }
}
