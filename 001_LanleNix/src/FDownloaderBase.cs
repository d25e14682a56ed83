/// <summary>
/// A file downloader the task downloader drives: Init once, Download per file (giving back the
/// downloader's own task id), and Update every frame so its callbacks run.
/// </summary>
public interface FDownloaderBase
{
    bool Init();
    bool Download(string url, string targetPath, ref uint taskID);
    void Update();
}
