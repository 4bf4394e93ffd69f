// Stand-in for the maker's mobile SDK (not its code): a friend on a social network. No network is ever
// connected here, so no friend list is ever filled with these.
public class MSDKUserInfo
{
}
