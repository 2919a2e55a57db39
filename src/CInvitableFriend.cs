/// <summary>
/// Holds an invitable friend's invite token, name, picture URL and silhouette flag, all set once by
/// the constructor and read-only to other classes.
/// </summary>
public class CInvitableFriend
{
    public CInvitableFriend(string inviteToken, string name, string pictureURL, bool isSilhouette)
    {
        InviteToken = inviteToken;
        Name = name;
        PictureURL = pictureURL;
        IsSilhouette = isSilhouette;
    }

    public string InviteToken { get; private set; }
    public string Name { get; private set; }
    public string PictureURL { get; private set; }
    public bool IsSilhouette { get; private set; }
}
