/*
 * Reads the client's version string from a text resource and splits it into up to four integer
 * parts: first main, second main, hotfix and svn. The helper methods compare version strings. A
 * difference in the first two parts calls for a full update, while a lower third part calls for a
 * hot update. GetReleaseNotes keeps only the text keys whose suffix after "releasenotes_" is a
 * prefix of the client version.
 */
using System.Collections.Generic;

// 主要检测客户端的version.txt文件的内容是否与服务器一致
// 判断小版本号是否一致，如果不一致是否下载更新，小版本是否向下兼容
public class VersionManager
{
    public static VersionManager Instance = new VersionManager();
    string myConfigPath = "Config/version.txt";

    string myVersion;
    public string Version
    {
        get { return myVersion; }
        private set
        {
            myVersion = value;
            // The parse result is ignored. Because the out arguments write straight into the
            // fields, a failed parse leaves whatever was parsed before the failure; for example,
            // "1.x" leaves FirstMainVersion at 1 and the rest at 0.
            TryParseVersion(myVersion, out FirstMainVersion, out SecondMainVersion, out HotFixVersion, out SvnVersion);
        }
    }

    public int FirstMainVersion;
    public int SecondMainVersion;
    public int HotFixVersion;
    public int SvnVersion;

    public void Init()
    {
        // int.Parse accepts surrounding whitespace, so a trailing newline in the file still
        // parses.
        Version = Common.ResourceUtils.LoadText(myConfigPath);
    }

    bool TryParseVersion(string version, out int firstMainVersion, out int secondMainVersion, out int hotfixVersion, out int svnVersion)
    {
        firstMainVersion = 0;
        secondMainVersion = 0;
        hotfixVersion = 0;
        svnVersion = 0;
        var strArr = version.Split('.');
        int len = strArr.Length;
        // For example, "1.4.7" gives 1, 4, 7, 0, and "3" alone fails. Parts past the fourth are
        // ignored.
        if (len < 2)
        {
            return false;
        }
        try
        {
            firstMainVersion = int.Parse(strArr[0]);
            secondMainVersion = int.Parse(strArr[1]);
            if (len > 2)
            {
                hotfixVersion = int.Parse(strArr[2]);
            }
            if (len > 3)
            {
                svnVersion = int.Parse(strArr[3]);
            }
        }
        catch
        {
            return false;
        }
        return true;
    }

    public int GetHotFixVersion(string version)
    {
        var strArr = version.Split('.');
        if (strArr.Length < 3)
        {
            return 0;
        }
        // Throws FormatException if the third part is not an integer.
        return int.Parse(strArr[2]);
    }

    // 判断版本是否比较新，如果不是需要更新
    // 0 正常 204 大版本不一致，需要下载更新 205 主版本比较新，小版本比较老
    public int CheckVersion(string version)
    {
        int firstMainVersion, secondMainVersion, hotfixVersion, svnVersion;
        if (TryParseVersion(version, out firstMainVersion, out secondMainVersion, out hotfixVersion, out svnVersion))
        {
            // With a client at 1.4.7: "1.5.0" gives 204, "1.4.9" gives 205, "1.4.3" gives 0, and
            // an unparseable string gives 204.
            if (firstMainVersion != FirstMainVersion || secondMainVersion != SecondMainVersion)
            {
                return 204;
            }
            else if (hotfixVersion > HotFixVersion)
            {
                return 205;
            }
            return 0;
        }
        return 204;
    }

    public bool IsMatch(string serverVer, string clientVer)
    {
        var clientArr = clientVer.Split('.');
        var serverArr = serverVer.Split('.');

        if (clientArr.Length < 3 || serverArr.Length < 3)
        {
            return false;
        }
        // The first two parts compare as text, so "01" and "1" differ. The third part compares as
        // a number, and the client may be ahead; for example, server 1.4.7 with client 1.4.9
        // matches.
        for (int i = 0; i < 2; i++)
        {
            if (clientArr[i] != serverArr[i])
            {
                return false;
            }
        }
        if (int.Parse(clientArr[2]) < int.Parse(serverArr[2]))
        {
            return false;
        }
        return true;
    }

    // 修订版也要一致
    public bool IsSame(string ver1, string ver2)
    {
        var serverArr = ver2.Split('.');
        var clientArr = ver1.Split('.');

        if (serverArr.Length < 3 || clientArr.Length < 3)
        {
            return false;
        }

        for (int i = 0; i <= 2; i++)
        {
            if (serverArr[i] != clientArr[i])
            {
                return false;
            }
        }

        return true;
    }

    //完全更新
    public bool NeedFullUpdate(string v1, string v2)
    {
        var arr1 = v1.Split('.');
        var arr2 = v2.Split('.');
        // Fewer than two parts on either side counts as needing a full update.
        if (arr1.Length < 2 || arr2.Length < 2)
        {
            return true;
        }
        for (int i = 0; i < 2; i++)
        {
            if (arr1[i] != arr2[i])
            {
                return true;
            }
        }
        return false;
    }

    public bool NeedHotUpdate(string serverVer, string clientVer)
    {
        var clientArr = clientVer.Split('.');
        var serverArr = serverVer.Split('.');
        // Fewer than three parts on either side gives true. Otherwise only the third part is
        // compared; for example, server 2.0.5 with client 1.9.5 gives false.
        if (clientArr.Length < 3 || serverArr.Length < 3)
        {
            return true;
        }
        if (int.Parse(clientArr[2]) < int.Parse(serverArr[2]))
        {
            return true;
        }
        return false;
    }

    public List<string> GetReleaseNotes()
    {
        var allRelease = LanguageManager.Instance.FindTextByKey("releasenotes");
        // Walks backward so that RemoveAt does not shift entries that have not been checked yet.
        for (int i = allRelease.Count - 1; i >= 0; i--)
        {
            if (!IsMatchReleaseNotes(allRelease[i], Version))
            {
                allRelease.RemoveAt(i);
            }
        }
        return allRelease;
    }

    bool IsMatchReleaseNotes(string releaseNotes, string version)
    {
        releaseNotes = releaseNotes.Replace("releasenotes_", "");
        // For example, the key "releasenotes_1.4" matches Version "1.4.7".
        return version.StartsWith(releaseNotes);
    }
}
