namespace Ixtelin.Darlene.UI.R170_0_0._7_Features.ButtonAssignment.MultimediaScreen
{
    /// <summary>
    /// Ids of the multimedia functions that a Darlene button can be given
    /// (compared with the Id of MultimediaModel.SelectedFunction).
    /// </summary>
    public enum MultimediaEnum
    {
        MUTE = 1,
        RECORD,
        PLAY_PAUSE,
        STOP,
        PREVIOUS,
        NEXT,
        SOURCES,
        MY_KEEP_EASY_MEDIA,
        COPY_RECODER,
        LAUNCH_MEDIA_PLAYER
    }
}
