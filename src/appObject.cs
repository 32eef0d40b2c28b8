namespace content
{
    // One slot of App.theList: a character's (or the single list's) episodes.
    public class appObject
    {
        public int appEpisodeCount;
        public string folderLocation;  // folder of N.mp4 files on the media host
    }
}
