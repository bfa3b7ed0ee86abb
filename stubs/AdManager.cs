// Stand-in for the ad service's config, which is not rebuilt: it is ready at once, ads are on and
// cfg1_info.sh is 1.
public class AdManager
{
    public static AdManager Instance { get; } = new AdManager();

    public bool isConfigReady = true;
    public bool isAdOpened = true;
    public Config cfg1_info = new Config();

    public class Config
    {
        public int sh = 1;
        public int m_ispAD;
    }
}
