/*
 * Builds, once per process, the locations of bundled demo media and animation JSON files under the
 * configured root directory, plus a fixed list of sample enhancement entries, and exposes them all
 * as static read-only fields. The static constructor reads the language and root directory from
 * AppConfigHelper.Instance and joins root-relative literals with Path.Combine. It picks
 * language-specific folders for the demo media, while the animation paths are identical in both
 * branches. The first touch of any member runs the whole initialisation, so AppConfigHelper must
 * already hold the intended language and root directory by then. Because the fields are static
 * readonly, nothing outside the constructor can reassign them afterwards.
 */
using System.Collections.Concurrent;
using System.IO;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper;

public static class DemoFileHelper
{
    /// <summary>
    /// Demo clips for video enhancement, all resolved in the constructor's language branch. The
    /// English and other branches differ in subfolder (eng versus cn) and, for VideoEnhancePath,
    /// also in file name (probe_demo_01.mp4 versus probe_01_demo.mp4). A replacement clip must
    /// therefore be placed in both folders, under the exact name each branch uses.
    /// </summary>
    public static readonly string VideoEnhancePath;
    public static readonly string VideoEnhanceNxzPath;
    public static readonly string VideoEnhanceSmallPath;

    /// <summary>
    /// Demo images for photo enhancement. PhotoEnhanceSamllPath is a public member name as written,
    /// so renaming it changes the name every caller uses.
    /// </summary>
    public static readonly string PhotoEnhancePath;
    public static readonly string PhotoEnhanceNxzPath;
    public static readonly string PhotoEnhanceSamllPath;

    /// <summary>
    /// Per-model video samples. In each language branch VideoGeneralPath resolves to the same file
    /// as VideoEnhancePath, so replacing that one clip changes what both fields show.
    /// </summary>
    public static readonly string VideoGeneralPath;
    public static readonly string VideoAnimePath;
    public static readonly string VideoDenoisingPath;
    public static readonly string VideoFacePath;

    /// <summary>
    /// Colorization video samples, read from a separate demo folder from the enhancement clips.
    /// Only a general and a face variant are defined.
    /// </summary>
    public static readonly string VideoColorGeneralPath;
    public static readonly string VideoColorFacePath;

    /// <summary>
    /// Per-model photo samples. There is no anime variant for photos, unlike the video set above.
    /// </summary>
    public static readonly string PhotoGeneralPath;
    public static readonly string PhotoDenoisingPath;
    public static readonly string PhotoFacePath;

    /// <summary>
    /// Photo colorization samples. PhotoColorGeneralPath reuses the file name of PhotoEnhancePath
    /// in both branches but sits in the colorization folder, so the two are separate files on disk.
    /// </summary>
    public static readonly string PhotoColorGeneralPath;
    public static readonly string PhotoColorFacePath;


    #region 滚轮动画

    /// <summary>
    /// Animation JSON paths for six home-screen tiles: video, photo, document, audio, photo
    /// colorization and video colorization. Each tile has four files: hover, leave, and a Light
    /// counterpart of each. Both language branches assign identical values, so these never vary
    /// with language.
    /// </summary>
    public static readonly string VideoMouseOverPath;

    public static readonly string VideoMouseLeavePath;

    public static readonly string VideoMouseOverLightPath;

    public static readonly string VideoMouseLeaveLightPath;

    public static readonly string PhotoMouseOverPath;

    public static readonly string PhotoMouseLeavePath;

    public static readonly string PhotoMouseOverLightPath;

    public static readonly string PhotoMouseLeaveLightPath;

    public static readonly string DocMouseOverPath;

    public static readonly string DocMouseLeavePath;

    public static readonly string DocMouseOverLightPath;

    public static readonly string DocMouseLeaveLightPath;

    public static readonly string AudioMouseOverPath;

    public static readonly string AudioMouseLeavePath;

    public static readonly string AudioMouseOverLightPath;

    public static readonly string AudioMouseLeaveLightPath;


    public static readonly string PhotoColorMouseOverPath;

    public static readonly string PhotoColorMouseLeavePath;

    public static readonly string PhotoColorMouseOverLightPath;

    public static readonly string PhotoColorMouseLeaveLightPath;

    public static readonly string VideoColorMouseOverPath;

    public static readonly string VideoColorMouseLeavePath;

    public static readonly string VideoColorMouseOverLightPath;

    public static readonly string VideoColorMouseLeaveLightPath;

    #endregion

    #region 无文件动画

    /// <summary>
    /// Page animation paths whose JSON file names repeat the field names. For example,
    /// VideoPageMouseLeavePath maps to Resources\Animations\VideoPageMouseLeavePath.json. Renaming
    /// a field does not rename its file, so the string literal must be kept in step by hand. Like
    /// the tile animations, they are the same in both branches.
    /// </summary>
    public static readonly string VideoPageMouseLeavePath;
    public static readonly string VideoPageMouseOverPath;
    public static readonly string VideoPageMouseLeaveLightPath;
    public static readonly string VideoPageMouseOverLightPath;

    public static readonly string PhotoPageMouseLeavePath;
    public static readonly string PhotoPageMouseOverPath;
    public static readonly string PhotoPageMouseLeaveLightPath;
    public static readonly string PhotoPageMouseOverLightPath;

    public static readonly string DocPageMouseLeavePath;
    public static readonly string DocPageMouseOverPath;
    public static readonly string DocPageMouseLeaveLightPath;
    public static readonly string DocPageMouseOverLightPath;


    public static readonly string AudioPageMouseLeavePath;
    public static readonly string AudioPageMouseOverPath;
    public static readonly string AudioPageMouseLeaveLightPath;
    public static readonly string AudioPageMouseOverLightPath;


    public static readonly string VideoColorPageMouseLeavePath;
    public static readonly string VideoColorPageMouseOverPath;
    public static readonly string VideoColorPageMouseLeaveLightPath;
    public static readonly string VideoColorPageMouseOverLightPath;


    public static readonly string PhotoColorPageMouseLeavePath;

    public static readonly string PhotoColorPageMouseOverPath;

    public static readonly string PhotoColorPageMouseLeaveLightPath;

    public static readonly string PhotoColorPageMouseOverLightPath;

    /// <summary>
    /// Four animation paths for the no-file state, in the same over/leave/Light pattern as the page
    /// animations and likewise independent of language.
    /// </summary>
    public static readonly string NoFileExistsLeavePath;

    public static readonly string NoFileExistsOverPath;

    public static readonly string NoFileExistsLeaveLightPath;

    public static readonly string NoFileExistsOverLightPath;


    #endregion

    #region 视频预览画质对比

    /// <summary>
    /// Clip pair for the preview quality comparison. The two branches resolve VideoBeforePath
    /// differently: the English branch reads it directly from the enhancement demo folder, the
    /// other branch from its cn subfolder.
    /// </summary>
    public static readonly string VideoBeforePath;
    public static readonly string VideoAfterPath;

    #endregion


    /// <summary>
    /// Sample enhancement entries built in the static constructor; the field is assigned only after
    /// every entry has been added.
    /// </summary>
    public static readonly BlockingCollection<FileEnhance> FileEnhanceDemoList;


    /// <summary>
    /// Runs once, on the first access to any static member of this class, and the runtime makes
    /// other threads wait until it finishes. Every field is assigned here. If anything throws, for
    /// example Path.Combine receiving a null RootDir, the runtime wraps the error in a
    /// TypeInitializationException. Every later access to the class then fails the same way for the
    /// life of the process. No file existence is checked, so paths to absent files are still stored
    /// and fail only when a caller opens them.
    /// </summary>
    static DemoFileHelper()
    {
        // Only the exact EN value selects English assets; every other Lang value goes to the else
        // branch and its cn assets. Lang is read only here, so changing the language at run time
        // leaves every path as it was until the process restarts.
        if (AppConfigHelper.Instance.Lang.Equals(AppConfigHelper.Language.EN))
        {
            // Path.Combine inserts a separator when RootDir lacks one, so a root of C:\App gives
            // C:\App\Resources\demo\... The literal must stay relative, because a rooted second
            // argument makes Path.Combine discard RootDir entirely. This literal uses escaped
            // backslashes while its neighbours use verbatim strings; both yield the same single
            // backslashes.
            VideoEnhancePath = Path.Combine(AppConfigHelper.Instance.RootDir, "Resources\\demo\\视频增强probefile\\eng\\probe_demo_01.mp4");
            VideoEnhanceNxzPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\视频增强probefile\eng\1026_demo_restoration.mp4");
            VideoEnhanceSmallPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\视频增强probefile\eng\147_demo_restoration.mp4");

            PhotoEnhancePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\图片增强probefile\eng\bridge-old-architecture.jpg");
            PhotoEnhanceNxzPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\图片增强probefile\eng\probe_demo_f.jpg");
            PhotoEnhanceSamllPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\图片增强probefile\eng\howery_demo_b.jpg");

            VideoGeneralPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\视频增强probefile\eng\probe_demo_01.mp4");
            VideoAnimePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\视频增强probefile\eng\235_demo_restoration.mp4");
            VideoDenoisingPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\视频增强probefile\eng\258_demo_restoration.mp4");
            VideoFacePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\视频增强probefile\eng\1008_demo_restoration.mp4");

            // Colorization clips come from their own demo folder with an eng subfolder, mirroring
            // the layout of the enhancement clips.
            VideoColorGeneralPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\视频上色probefile\eng\probe_demo_colorization_01.mp4");
            VideoColorFacePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\视频上色probefile\eng\1008_Colorization.mp4");

            PhotoGeneralPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\图片增强probefile\eng\high-bridge.jpg");
            PhotoDenoisingPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\图片增强probefile\eng\Liucheng_e.jpg");
            PhotoFacePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\图片增强probefile\eng\howery_demo_constraction.jpg");

            // Same file name as PhotoEnhancePath but under the colorization folder, so each
            // feature opens its own copy.
            PhotoColorGeneralPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\图片上色probefile\eng\bridge-old-architecture.jpg");
            PhotoColorFacePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\图片上色probefile\eng\howery_demo_f.jpg");

            #region 滚轮动画

            // These tile animation literals are repeated verbatim in the else branch, so renaming
            // or moving an animation file means editing both copies. Otherwise one language
            // silently points at a file that no longer exists.
            VideoMouseOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-enhance_video-hover.json");
            VideoMouseLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-enhance_video-leave.json");
            VideoMouseOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-enhance_video-hover-light.json");
            VideoMouseLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-enhance_video-leave-light.json");

            PhotoMouseOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-enhance_photo-hover.json");
            PhotoMouseLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-enhance_photo-leave.json");
            PhotoMouseOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-enhance_photo-hover-light.json");
            PhotoMouseLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-enhance_photo-leave-light.json");

            DocMouseOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-restoration_document-hover.json");
            DocMouseLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-restoration_document-leave.json");
            DocMouseOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-restoration_document-hover-light.json");
            DocMouseLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-restoration_document-leave-light.json");

            AudioMouseOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-restoration_audio-hover.json");
            AudioMouseLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-restoration_audio-leave.json");
            AudioMouseOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-restoration_audio-hover-light.json");
            AudioMouseLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-restoration_audio-leave-light.json");


            PhotoColorMouseOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-colorization_photo-hover.json");
            PhotoColorMouseLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-colorization_photo-leave.json");
            PhotoColorMouseOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-colorization_photo-hover-light.json");
            PhotoColorMouseLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-colorization_photo-leave-light.json");

            VideoColorMouseOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-colorization_video-hover.json");
            VideoColorMouseLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-colorization_video-leave.json");
            VideoColorMouseOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-colorization_video-hover-light.json");
            VideoColorMouseLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-colorization_video-leave-light.json");

            #endregion

            #region 无文件动画

            // Page animation paths, again identical to the else branch; keep both lists in step
            // when adding a page.
            VideoPageMouseLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\VideoPageMouseLeavePath.json");
            VideoPageMouseOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\VideoPageMouseOverPath.json");
            VideoPageMouseLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\VideoPageMouseLeaveLightPath.json");
            VideoPageMouseOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\VideoPageMouseOverLightPath.json");

            PhotoPageMouseLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\PhotoPageMouseLeavePath.json");
            PhotoPageMouseOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\PhotoPageMouseOverPath.json");
            PhotoPageMouseLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\PhotoPageMouseLeaveLightPath.json");
            PhotoPageMouseOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\PhotoPageMouseOverLightPath.json");

            DocPageMouseLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\DocPageMouseLeavePath.json");
            DocPageMouseOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\DocPageMouseOverPath.json");
            DocPageMouseLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\DocPageMouseLeaveLightPath.json");
            DocPageMouseOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\DocPageMouseOverLightPath.json");

            AudioPageMouseLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\AudioPageMouseLeavePath.json");
            AudioPageMouseOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\AudioPageMouseOverPath.json");
            AudioPageMouseLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\AudioPageMouseLeaveLightPath.json");
            AudioPageMouseOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\AudioPageMouseOverLightPath.json");

            VideoColorPageMouseLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\VideoColorPageMouseLeavePath.json");
            VideoColorPageMouseOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\VideoColorPageMouseOverPath.json");
            VideoColorPageMouseLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\VideoColorPageMouseLeaveLightPath.json");
            VideoColorPageMouseOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\VideoColorPageMouseOverLightPath.json");

            PhotoColorPageMouseLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\PhotoColorPageMouseLeavePath.json");
            PhotoColorPageMouseOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\PhotoColorPageMouseOverPath.json");
            PhotoColorPageMouseLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\PhotoColorPageMouseLeaveLightPath.json");
            PhotoColorPageMouseOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\PhotoColorPageMouseOverLightPath.json");

            // No-file animations, same rule: the else branch repeats these four literals exactly.
            NoFileExistsLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\NoFileExistsLeavePath.json");
            NoFileExistsOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\NoFileExistsOverPath.json");
            NoFileExistsLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\NoFileExistsLeaveLightPath.json");
            NoFileExistsOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\NoFileExistsOverLightPath.json");

            #endregion

            #region 视频预览画质对比

            // Uses forward slashes and no eng subfolder, unlike the other demo media in this
            // branch. Windows file APIs accept either separator, so the path still resolves, but
            // it points at the shared enhancement demo folder rather than a language folder.
            VideoBeforePath = Path.Combine(AppConfigHelper.Instance.RootDir, "Resources/demo/视频增强probefile/high-fps_65.mp4");
            VideoAfterPath = Path.Combine(AppConfigHelper.Instance.RootDir, "Resources/demo/视频增强probefile/high-fps_65_X2_43.mp4");

            #endregion
        }
        else
        {
            // Reached for any language other than EN. The file name differs from the English
            // branch (probe_01_demo.mp4 versus probe_demo_01.mp4), not just the folder, so a
            // rename must be made separately in each branch.
            VideoEnhancePath = Path.Combine(AppConfigHelper.Instance.RootDir, "Resources\\demo\\视频增强probefile\\cn\\probe_01_demo.mp4");
            VideoEnhanceNxzPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\视频增强probefile\cn\1026_demo_restoration.mp4");
            VideoEnhanceSmallPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\视频增强probefile\cn\147_demo_restoration.mp4");

            // Here PhotoEnhancePath and PhotoGeneralPath resolve to the same image, whereas the
            // English branch gives them different files.
            PhotoEnhancePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\图片增强probefile\cn\老建筑mansion.jpg");
            PhotoEnhanceNxzPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\图片增强probefile\cn\probe_demo_f.jpg");
            PhotoEnhanceSamllPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\图片增强probefile\cn\howery_demo_b.jpg");

            VideoGeneralPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\视频增强probefile\cn\probe_01_demo.mp4");
            VideoAnimePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\视频增强probefile\cn\235_demo_restoration.mp4");
            VideoDenoisingPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\视频增强probefile\cn\258_demo_restoration.mp4");
            VideoFacePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\视频增强probefile\cn\1008_demo_restoration.mp4");

            // Colorization clips use the same file names as in the English branch; only the cn
            // subfolder differs.
            VideoColorGeneralPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\视频上色probefile\cn\probe_demo_colorization_01.mp4");
            VideoColorFacePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\视频上色probefile\cn\1008_Colorization.mp4");

            PhotoGeneralPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\图片增强probefile\cn\老建筑mansion.jpg");
            PhotoDenoisingPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\图片增强probefile\cn\Liucheng_e.jpg");
            PhotoFacePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\图片增强probefile\cn\howery_demo_constraction.jpg");

            // As in the English branch, PhotoColorGeneralPath shares its file name with
            // PhotoEnhancePath but is read from the colorization folder.
            PhotoColorGeneralPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\图片上色probefile\cn\老建筑mansion.jpg");
            PhotoColorFacePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\demo\图片上色probefile\cn\howery_demo_f.jpg");

            #region 滚轮动画

            // Identical to the English branch's tile animation paths; the language choice has no
            // effect on animations.
            VideoMouseOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-enhance_video-hover.json");
            VideoMouseLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-enhance_video-leave.json");
            VideoMouseOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-enhance_video-hover-light.json");
            VideoMouseLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-enhance_video-leave-light.json");

            PhotoMouseOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-enhance_photo-hover.json");
            PhotoMouseLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-enhance_photo-leave.json");
            PhotoMouseOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-enhance_photo-hover-light.json");
            PhotoMouseLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-enhance_photo-leave-light.json");

            DocMouseOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-restoration_document-hover.json");
            DocMouseLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-restoration_document-leave.json");
            DocMouseOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-restoration_document-hover-light.json");
            DocMouseLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-restoration_document-leave-light.json");

            AudioMouseOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-restoration_audio-hover.json");
            AudioMouseLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-restoration_audio-leave.json");
            AudioMouseOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-restoration_audio-hover-light.json");
            AudioMouseLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-restoration_audio-leave-light.json");


            PhotoColorMouseOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-colorization_photo-hover.json");
            PhotoColorMouseLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-colorization_photo-leave.json");
            PhotoColorMouseOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-colorization_photo-hover-light.json");
            PhotoColorMouseLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-colorization_photo-leave-light.json");

            VideoColorMouseOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-colorization_video-hover.json");
            VideoColorMouseLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-colorization_video-leave.json");
            VideoColorMouseOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-colorization_video-hover-light.json");
            VideoColorMouseLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\home-colorization_video-leave-light.json");

            #endregion

            #region 无文件动画

            // Identical to the English branch's page animation paths.
            VideoPageMouseLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\VideoPageMouseLeavePath.json");
            VideoPageMouseOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\VideoPageMouseOverPath.json");
            VideoPageMouseLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\VideoPageMouseLeaveLightPath.json");
            VideoPageMouseOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\VideoPageMouseOverLightPath.json");

            PhotoPageMouseLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\PhotoPageMouseLeavePath.json");
            PhotoPageMouseOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\PhotoPageMouseOverPath.json");
            PhotoPageMouseLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\PhotoPageMouseLeaveLightPath.json");
            PhotoPageMouseOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\PhotoPageMouseOverLightPath.json");

            DocPageMouseLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\DocPageMouseLeavePath.json");
            DocPageMouseOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\DocPageMouseOverPath.json");
            DocPageMouseLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\DocPageMouseLeaveLightPath.json");
            DocPageMouseOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\DocPageMouseOverLightPath.json");

            AudioPageMouseLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\AudioPageMouseLeavePath.json");
            AudioPageMouseOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\AudioPageMouseOverPath.json");
            AudioPageMouseLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\AudioPageMouseLeaveLightPath.json");
            AudioPageMouseOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\AudioPageMouseOverLightPath.json");

            VideoColorPageMouseLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\VideoColorPageMouseLeavePath.json");
            VideoColorPageMouseOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\VideoColorPageMouseOverPath.json");
            VideoColorPageMouseLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\VideoColorPageMouseLeaveLightPath.json");
            VideoColorPageMouseOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\VideoColorPageMouseOverLightPath.json");

            PhotoColorPageMouseLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\PhotoColorPageMouseLeavePath.json");
            PhotoColorPageMouseOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\PhotoColorPageMouseOverPath.json");
            PhotoColorPageMouseLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\PhotoColorPageMouseLeaveLightPath.json");
            PhotoColorPageMouseOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\PhotoColorPageMouseOverLightPath.json");

            NoFileExistsLeavePath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\NoFileExistsLeavePath.json");
            NoFileExistsOverPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\NoFileExistsOverPath.json");
            NoFileExistsLeaveLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\NoFileExistsLeaveLightPath.json");
            NoFileExistsOverLightPath = Path.Combine(AppConfigHelper.Instance.RootDir, @"Resources\Animations\NoFileExistsOverLightPath.json");

            #endregion

            #region 视频预览画质对比

            // Here VideoBeforePath comes from the cn subfolder with escaped backslashes, whereas
            // the English branch reads it from the shared enhancement folder.
            VideoBeforePath = Path.Combine(AppConfigHelper.Instance.RootDir, "Resources\\demo\\视频增强probefile\\cn\\high-fps_65.mp4");
            VideoAfterPath = Path.Combine(AppConfigHelper.Instance.RootDir, "Resources\\demo\\视频增强probefile\\cn\\high-fps_65_X2_43.mp4");

            #endregion

        }

        VideoAfterPath = Path.Combine(AppConfigHelper.Instance.RootDir, "Resources\\demo\\视频增强probefile\\high-fps_65_X2_43.mp4");
        // Built in a local variable and published to the static field only after all twelve
        // entries are added. With no backing collection given, BlockingCollection uses a
        // ConcurrentQueue. Enumeration and Take therefore return entries in the order added here.
        // No capacity bound is set, so no Add here can block.
        var fileEnhanceDemoList = new BlockingCollection<FileEnhance>();
        // Each entry sets only a file name and a model, and no path is joined. These names are not
        // resolved against RootDir in this class. Properties left unset keep whatever defaults
        // FileEnhance gives them.
        fileEnhanceDemoList.Add(new FileEnhance
        {
            EnhanceFileName = "demo1.bmp",
            EnhanceModel = EnhanceModel.HP_DEOLDIFY
        });

        fileEnhanceDemoList.Add(new FileEnhance
        {
            EnhanceFileName = "demo2.bmp",
            EnhanceModel = EnhanceModel.HP_DEOLDIFY
        });

        // One of two entries with IsDisabled set to true; the other is demo1.mp4. All remaining
        // entries leave IsDisabled at its default.
        fileEnhanceDemoList.Add(new FileEnhance
        {
            EnhanceFileName = "demo3.bmp",
            EnhanceModel = EnhanceModel.HP_DEOLDIFY,
            IsDisabled = true
        });

        // Across the list the models are spread as six HP_DEOLDIFY, two HP_GENERAL, one
        // HP_DENOISING, two HP_FACE_ENHANCEMENT and one HP_ANIME, twelve entries in all.
        fileEnhanceDemoList.Add(new FileEnhance
        {
            EnhanceFileName = "demo1.jpg",
            EnhanceModel = EnhanceModel.HP_GENERAL
        });

        fileEnhanceDemoList.Add(new FileEnhance
        {
            EnhanceFileName = "demo1.png",
            EnhanceModel = EnhanceModel.HP_DENOISING
        });

        // The .tif entry and the .mov entry below are the only two using HP_FACE_ENHANCEMENT.
        fileEnhanceDemoList.Add(new FileEnhance
        {
            EnhanceFileName = "demo1.tif",
            EnhanceModel = EnhanceModel.HP_FACE_ENHANCEMENT
        });

        fileEnhanceDemoList.Add(new FileEnhance
        {
            EnhanceFileName = "demo1.avi",
            EnhanceModel = EnhanceModel.HP_DEOLDIFY
        });

        // Same shape as the other entries, written on one line. Only the extension distinguishes
        // it from the demo1.avi entry.
        fileEnhanceDemoList.Add(new FileEnhance { EnhanceFileName = "demo1.rmvb", EnhanceModel = EnhanceModel.HP_DEOLDIFY });

        // Disabled video entry, matching demo3.bmp among the images, so the list holds a disabled
        // entry of each kind.
        fileEnhanceDemoList.Add(new FileEnhance
        {
            EnhanceFileName = "demo1.mp4",
            EnhanceModel = EnhanceModel.HP_DEOLDIFY,
            IsDisabled = true
        });

        fileEnhanceDemoList.Add(new FileEnhance
        {
            EnhanceFileName = "demo1.mkv",
            EnhanceModel = EnhanceModel.HP_GENERAL
        });

        fileEnhanceDemoList.Add(new FileEnhance
        {
            EnhanceFileName = "demo1.mov",
            EnhanceModel = EnhanceModel.HP_FACE_ENHANCEMENT
        });

        // The only entry that sets Multiplier, here to Quadruple; every other entry keeps
        // FileEnhance's default multiplier.
        fileEnhanceDemoList.Add(new FileEnhance
        {
            EnhanceFileName = "AnimeModel.mov",
            EnhanceModel = EnhanceModel.HP_ANIME,
            Multiplier = Multiplier.Quadruple
        });

        // The field is readonly, but the collection it holds is not, and one instance is shared by
        // every reader. A Take or Add anywhere changes what all other users see. This constructor
        // does not call CompleteAdding, so after twelve Takes a further Take waits for a new Add
        // instead of ending.
        FileEnhanceDemoList = fileEnhanceDemoList;
    }
}
