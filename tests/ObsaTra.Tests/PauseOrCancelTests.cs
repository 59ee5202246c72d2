/*
 * Checks PauseOrCancelTokenSource. A paused token's wait stays pending until Resume is called, and
 * after Cancel, PauseOrCancel throws an OperationCanceledException.
 */
using System;
using System.Threading.Tasks;
using Xunit;

namespace ObsaTra.Tests
{
    public class PauseOrCancelTests
    {
        [Fact]
        public async Task PausedTokenWaitsUntilResume()
        {
            using (var source = new PauseOrCancelTokenSource())
            {
                source.Pause();
                Task wait = source.Token.PauseIfRequested();

                await Task.Delay(100);
                Assert.False(wait.IsCompleted);

                source.Resume();
                // WhenAny with a five-second delay bounds the wait, so a wait that never ends
                // fails the test instead of hanging it.
                Assert.Same(wait, await Task.WhenAny(wait, Task.Delay(5000)));
                Assert.False(source.IsPaused());
            }
        }

        [Fact]
        public async Task CancelMakesPauseOrCancelThrow()
        {
            using (var source = new PauseOrCancelTokenSource())
            {
                PauseOrCancelToken token = source.Token;
                // Before Cancel, with no pause set, this completes without throwing.
                await token.PauseOrCancel();

                source.Cancel();

                await Assert.ThrowsAnyAsync<OperationCanceledException>(() => token.PauseOrCancel());
            }
        }
    }
}
