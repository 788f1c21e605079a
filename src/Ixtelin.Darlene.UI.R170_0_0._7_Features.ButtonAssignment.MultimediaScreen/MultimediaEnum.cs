namespace Ixtelin.Darlene.UI.R170_0_0._7_Features.ButtonAssignment.MultimediaScreen
{
    /// <summary>
    /// Ids of the multimedia functions that a Darlene button can be given, as the host's MultimediaModel numbers
    /// its functions (compared with the Id of MultimediaModel.SelectedFunction). A function that the host's list
    /// does not offer has an id below 0, which no item of the list has.
    /// </summary>
    public enum MultimediaEnum
    {
        MUTE = 0,
        RECORD = -1,
        PLAY_PAUSE = 1,
        STOP = 4,
        PREVIOUS = 2,
        NEXT = 3,
        SOURCES = -2,
        MY_KEEP_EASY_MEDIA = -3,
        COPY_RECODER = -4,
        LAUNCH_MEDIA_PLAYER = -5
    }
}
