/*
 * Background zip extraction driven by polling. Start sets the state to Extracting and runs
 * _Extract on a background thread. That thread writes only the volatile counters, mError and the
 * state. The owner calls Update from its loop: it reports progress on every call while extracting.
 * Once the worker reaches Success or Error, Update moves the state to Finish before invoking the
 * finish handler, so the result is reported once. OnDestroy raises the stop flag and jumps to
 * Finish, which silences both callbacks.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading;

/// <summary>
/// Unpacks a zip archive (a file, or a stream it then owns) into a folder on a worker thread.
/// Entries keep their relative paths; folders are made as needed and files overwritten. Like
/// FHttpDownloader, the worker only sets state: progress (bytes written of the entries' total) and
/// the one finish call are raised from Update on the main thread, with mark as the task id.
/// </summary>
public class FUnzipUtil
{
    /// <summary>
    /// Finish is terminal: Update ignores it, and both a reported result and OnDestroy leave the
    /// object here.
    /// </summary>
    enum EState
    {
        None,
        Extracting,
        Error,
        Success,
        Finish,
    }

    public uint mark;

    Thread mThread;
    HandleExtractProgress _HandleProgress;
    HandleExtractFinish _HandleFinish;
    string mZipFile;
    Stream mStream;
    string mTargetPath;
    /// <summary>
    /// Written by the worker and read by Update on the caller's thread; volatile so each side sees
    /// the other's latest write.
    /// </summary>
    volatile EState mState;
    /// <summary>
    /// doneSize and totalSize are clamped to uint, so an archive with more than 4 GiB uncompressed
    /// reports capped values.
    /// </summary>
    volatile uint doneSize;
    volatile uint totalSize;
    volatile bool mStop;
    string mError;

    public FUnzipUtil(string zipFile, string targetPath, HandleExtractProgress handleProgress, HandleExtractFinish handleFinish)
    {
        mZipFile = zipFile;
        mTargetPath = targetPath;
        _HandleProgress = handleProgress;
        _HandleFinish = handleFinish;
    }

    public FUnzipUtil(Stream stream, string targetPath, HandleExtractProgress handleProgress, HandleExtractFinish handleFinish)
    {
        mStream = stream;
        mTargetPath = targetPath;
        _HandleProgress = handleProgress;
        _HandleFinish = handleFinish;
    }

    public void Start()
    {
        // The state is set before the thread starts, so the first Update after Start already
        // reports progress.
        mState = EState.Extracting;
        mStop = false;
        mThread = new Thread(new ThreadStart(this._Extract));
        mThread.IsBackground = true;
        mThread.Start();
    }

    /// <summary>Asks the worker to stop after the entry it is writing; no finish call follows.</summary>
    public void OnDestroy()
    {
        mStop = true;
        mState = EState.Finish;
    }

    public void Update()
    {
        if (mState == EState.Extracting)
        {
            if (_HandleProgress != null)
            {
                _HandleProgress(mark, doneSize, totalSize);
            }
        }
        else if (mState == EState.Success)
        {
            // The state moves to Finish before the handler runs, so the result cannot be reported
            // twice.
            mState = EState.Finish;
            if (_HandleFinish != null)
            {
                _HandleFinish(mark, true, null);
            }
        }
        else if (mState == EState.Error)
        {
            mState = EState.Finish;
            if (_HandleFinish != null)
            {
                _HandleFinish(mark, false, mError);
            }
        }
    }

    void _Extract()
    {
        try
        {
            // The archive is opened with leaveOpen false, so disposing it also closes the source,
            // whether that came from the file or from the caller's stream.
            Stream source = mStream != null ? mStream : File.OpenRead(mZipFile);
            using (ZipArchive archive = new ZipArchive(source, ZipArchiveMode.Read, false))
            {
                // A first pass sums the uncompressed lengths so progress has a fixed total before
                // any byte is written. Entries of 10, 20 and 30 bytes give 60.
                long total = 0;
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    total += entry.Length;
                }
                totalSize = (uint)Math.Min(total, uint.MaxValue);

                // The root is normalised once, so each entry's resolved path can be compared with
                // it by prefix.
                string root = Path.GetFullPath(mTargetPath);
                long done = 0;
                byte[] buffer = new byte[64 * 1024];
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    // The stop flag is checked only between entries, so an entry already being
                    // written is finished first.
                    if (mStop)
                    {
                        return;
                    }
                    // Combining and normalising resolves '..' segments in the entry name. A result
                    // that no longer starts with the root throws, and the catch below turns that
                    // into Error for the whole run.
                    string path = Path.GetFullPath(Path.Combine(root, entry.FullName));
                    if (!path.StartsWith(root, StringComparison.Ordinal))
                    {
                        throw new IOException("entry outside the target folder: " + entry.FullName);
                    }
                    // A name ending in a slash or backslash is a folder: it is created and
                    // skipped, adding nothing to the byte count.
                    if (entry.FullName.EndsWith("/") || entry.FullName.EndsWith("\\"))
                    {
                        Directory.CreateDirectory(path);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    using (Stream input = entry.Open())
                    using (FileStream output = new FileStream(path, FileMode.Create, FileAccess.Write))
                    {
                        int read;
                        while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, read);
                            done += read;
                            doneSize = (uint)Math.Min(done, uint.MaxValue);
                        }
                    }
                }
            }
            // Without this check, a cancelled run that still reaches the end would set Success and
            // bring back the finish call that OnDestroy suppressed.
            if (!mStop)
            {
                mState = EState.Success;
            }
        }
        catch (Exception e)
        {
            // mError is written before the volatile state write, so Update, which reads the state
            // first, also sees the message.
            mError = e.Message;
            if (!mStop)
            {
                mState = EState.Error;
            }
        }
    }
}
