// Stand-in for the maker's mobile SDK (not its code): a friend on a social network.
public class MSDKUserInfo
{
}
