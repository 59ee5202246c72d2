using System;
using System.Threading;
using System.Threading.Tasks;

///<summary>
/// Token that will wait while paused
///</summary>
public class PauseTokenSource
{
    /// <summary>
    /// Shared completed task returned whenever no pause is active, so an await on it finishes at
    /// once without allocating.
    /// </summary>
    internal static readonly Task s_completedTask = Task.FromResult(true);
    /// <summary>
    /// Null means running. A non-null source means paused, and every waiter awaits its Task until
    /// it is completed.
    /// </summary>
    private volatile TaskCompletionSource<bool> m_paused;

    ///<summary>Whether pausing has been requested</summary>
    public bool IsPaused
    {
        get { return m_paused != null; }
        set
        {
            if (value)
            {
                // A new source is installed only while the field is null. Repeated pause requests
                // keep the first one, so earlier waiters stay attached to it.
                Interlocked.CompareExchange(ref m_paused, new TaskCompletionSource<bool>(), null);
            }
            else
            {
                // Retry until the exact source that was read is the one swapped out. If another
                // thread cleared or replaced it in between, read again.
                while (true)
                {
                    var tcs = m_paused;
                    if (tcs == null) return;
                    if (Interlocked.CompareExchange(ref m_paused, null, tcs) == tcs)
                    {
                        // Completed after the field is cleared, so code woken by this sees
                        // IsPaused as false.
                        tcs.SetResult(true);
                        break;
                    }
                }
            }
        }
    }

    ///<summary>Token (can be copied)</summary>
    public PauseToken Token { get { return new PauseToken(this); } }

    internal Task WaitWhilePausedAsync()
    {
        // Read once so the null check and the returned Task come from the same instance.
        var cur = m_paused;
        return cur != null ? cur.Task : s_completedTask;
    }
}

///<summary>
/// Pause Token
///</summary>
public struct PauseToken
{
    private readonly PauseTokenSource m_source;

    internal PauseToken(PauseTokenSource source)
    {
        m_source = source;
    }

    ///<summary>Whether the source has requested Pause (source may be null)</summary>
    public bool IsPaused { get { return m_source != null && m_source.IsPaused; } }

    ///<summary>Asynchronously waits while the source has been requested to pause</summary>
    public Task WaitWhilePausedAsync()
    {
        // A default token has a null source and never pauses.
        return IsPaused
            ? m_source.WaitWhilePausedAsync()
            : PauseTokenSource.s_completedTask;
    }
}

///<summary>
/// Source for Pause or Cancel token
///</summary>
public class PauseOrCancelTokenSource : IDisposable
{
    private PauseTokenSource pts = new PauseTokenSource(); //pause
    private CancellationTokenSource cts = new CancellationTokenSource(); //cancel

    ///<summary>Token (can be copied)</summary>
    public PauseOrCancelToken Token { get { return new PauseOrCancelToken(pts, cts); } }

    ///<summary>Request pause</summary>
    public void Pause() { pts.IsPaused = true; }

    ///<summary>Resume</summary>
    public void Resume() { pts.IsPaused = false; }

    public bool IsPaused() { return pts.IsPaused; }

    ///<summary>Request cancel</summary>
    public void Cancel() { cts.Cancel(); }

    /// <summary>
    /// Token and Cancel use cts directly, so they must not be called after Dispose.
    /// </summary>
    public bool IsDisposed { get { return cts == null; } }
    public void Dispose()
    {
        //pts HAS NO DISPOSABLE part
        if (cts != null)
        {
            cts.Dispose();
            cts = null;
        }
    }
}

///<summary>
/// Token to check for pause or cancellation
///</summary>
public class PauseOrCancelToken
{
    private PauseToken pt;
    private CancellationToken ct;
    public PauseOrCancelToken(PauseTokenSource pts, CancellationTokenSource cts)
    {
        pt = pts.Token;
        ct = cts.Token;
    }

    ///<summary>Cancellation token (to check IsCancellationRequested / get to add to Task.Run etc)</summary>
    public CancellationToken CancellationToken { get { return ct; } }

    ///<summary>If pause requested, waits until resumed.</summary>
    public async Task PauseIfRequested()
    {
        await pt.WaitWhilePausedAsync();
    }

    ///<summary>Throws OperationCancelledException when cancellation is requested</summary>
    public void CancelIfRequested()
    {
        ct.ThrowIfCancellationRequested();
    }

    ///<summary>Throws OperationCancelledException when cancellation is requested, or pauses while waiting if pause is requested</summary>
    public async Task PauseOrCancel()
    {
        // Cancellation is checked only before the wait. A cancel requested during a pause is seen
        // on the next call.
        ct.ThrowIfCancellationRequested();
        await pt.WaitWhilePausedAsync();
    }
}
