/*
 * Holds client connection and resource settings as static fields with built-in defaults, and
 * overrides them from a tab-separated text resource when Init runs. Each non-empty line is split
 * on tabs. A recognised key in the first column takes the trimmed second column as its value, and
 * unknown keys are ignored.
 */
using System.IO;
using UnityEngine;

public class CGlobleConfig : ISingleton<CGlobleConfig> {
    public static bool bShowLogger;
    public static string strGameConfigPath_ = "config_game_table";
    public static string strResourceHttpUrl_ = "http://192.168.1.14/ClientResource/res/Pkg/";
    public static string strVersion_ = "1.0.0.1";
    public static string strFirstNeedFileUrl_ = "Config/InitRes/";
    public static string strLoginServer_ = "192.168.1.14";
    public static int iLoginServerPort_ = 6001;
    public static string strGameServer_ = "192.168.1.14";
    public static int iGameServerPort_ = 6001;
    public static int iGameDunCDTime = 180;
    public static string strAssetWebServerPath_ = "http://192.168.1.14/HttpServer/Game/asset_bundles/";
    public static string strAssetBaseSubPath_ = "/Game/asset_bundles/";
    public static string strNoticeUrl_ = "http://notice.example/output/NOTICE_ID/1003/index.html";
    public static int SERVER_RESULT_SUCCESS = 0;

    public void Init() {
        // Success is passed in directly, so LoadConfig's check depends only on whether the
        // resource was found. A missing resource leaves every default in place.
        LoadConfig(Resources.Load(strGameConfigPath_), EResult.EN_RET_SUCCESS);
    }

    private static void LoadConfig(UnityEngine.Object asset, EResult ret) {
        if(asset == null || ret != EResult.EN_RET_SUCCESS)
            return;

        TextAsset textAsset = (TextAsset)asset;
        MemoryStream stream = new MemoryStream(textAsset.bytes);
        // The whole asset is read as UTF-8 text, one line at a time.
        StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8);
        while(!reader.EndOfStream) {
            string buf = reader.ReadLine();
            if(buf == null || buf == string.Empty || buf.Length == 0)
                continue;
            string[] words = buf.Split('\t');
            if(words == null || words.Length == 0)
                continue;
            // A recognised key needs a second column or words[1] throws. Port values must parse as
            // int and show_logger as bool, or the parse throws and only the lines before it have
            // been applied.
            if(words[0] == "version")
                strVersion_ = words[1].Trim();
            else if(words[0] == "first_need_file_url")
                strFirstNeedFileUrl_ = words[1].Trim();
            else if(words[0] == "login_server_ip")
                strLoginServer_ = words[1].Trim();
            else if(words[0] == "login_server_port")
                iLoginServerPort_ = int.Parse(words[1].Trim());
            else if(words[0] == "game_server_ip")
                strGameServer_ = words[1].Trim();
            else if(words[0] == "game_server_port")
                iGameServerPort_ = int.Parse(words[1].Trim());
            else if(words[0] == "asset_web_server_path")
                strAssetWebServerPath_ = words[1].Trim();
            else if(words[0] == "asset_base_sub_path")
                strAssetBaseSubPath_ = words[1].Trim();
            else if(words[0] == "notice_url")
                strNoticeUrl_ = words[1].Trim();
            else if(words[0] == "show_logger")
                bShowLogger = bool.Parse(words[1].Trim());
        }
    }

}
