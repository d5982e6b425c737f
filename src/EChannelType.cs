/// <summary>
/// Store the build is published on; it picks the ad network and hides the QQ buttons on Google Play.
/// </summary>
public enum EChannelType {
    GooglePlay,
    Normal
}
