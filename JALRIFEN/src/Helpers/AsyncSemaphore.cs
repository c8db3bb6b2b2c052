/*
 * An async counting semaphore and a lock built on it. WaitAsync takes a free permit at once;
 * otherwise it queues a TaskCompletionSource. Release hands its permit straight to the oldest
 * waiter in FIFO order, or returns it to the count when none is waiting. AsyncLock wraps a
 * one-permit semaphore and gives out a disposable Releaser, so callers write using (await
 * x.LockAsync()) and the permit is released on dispose. There is no cancellation or timeout.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace JALRIFEN.Helpers
{
    public class AsyncSemaphore
    {
        /// <summary>
        /// One completed task is shared by every uncontended wait, so the fast path allocates
        /// nothing.
        /// </summary>
        private readonly static Task _completed = Task.FromResult(true);
        private readonly Queue<TaskCompletionSource<bool>> _waiters = new Queue<TaskCompletionSource<bool>>();
        /// <summary>
        /// Counts free permits and is read and written only under the lock on _waiters. It is zero
        /// whenever a waiter is queued, because Release increments it only when the queue is empty.
        /// </summary>
        private int _currentCount;

        public AsyncSemaphore(int initialCount)
        {
            if (initialCount < 0) throw new ArgumentOutOfRangeException("initialCount");
            _currentCount = initialCount;
        }

        public Task WaitAsync()
        {
            lock (_waiters)
            {
                if (_currentCount > 0)
                {
                    --_currentCount;
                    return _completed;
                }
                else
                {
                    var waiter = new TaskCompletionSource<bool>();
                    _waiters.Enqueue(waiter);
                    return waiter.Task;
                }
            }
        }

        public void Release()
        {
            TaskCompletionSource<bool> toRelease = null;
            lock (_waiters)
            {
                if (_waiters.Count > 0)
                    toRelease = _waiters.Dequeue();
                else
                    ++_currentCount;
            }
            // The waiter is completed after the lock is left, so continuations that run inline on
            // SetResult never run while the lock is held.
            if (toRelease != null)
                toRelease.SetResult(true);
        }
    }

    public class AsyncLock
    {
        private readonly AsyncSemaphore _semaphore;
        /// <summary>
        /// A completed Releaser task is cached and reused for every uncontended acquire.
        /// </summary>
        private readonly Task<Releaser> _releaser;

        public AsyncLock()
        {
            _semaphore = new AsyncSemaphore(1);
            _releaser = Task.FromResult(new Releaser(this));
        }

        public Task<Releaser> LockAsync()
        {
            var wait = _semaphore.WaitAsync();
            // If the permit was granted at once, the cached task is returned. Otherwise a
            // continuation builds the Releaser once the permit is handed over, passing this as
            // state so no closure is needed.
            return wait.IsCompleted ?
                _releaser :
                wait.ContinueWith((_, state) => new Releaser((AsyncLock)state),
                    this, CancellationToken.None,
                    TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
        }

        public struct Releaser : IDisposable
        {
            private readonly AsyncLock _toRelease;

            internal Releaser(AsyncLock toRelease) { _toRelease = toRelease; }

            /// <summary>
            /// A default Releaser holds null and releases nothing. Each dispose of a real one
            /// releases a permit, so each LockAsync result must be disposed exactly once.
            /// </summary>
            public void Dispose()
            {
                if (_toRelease != null)
                    _toRelease._semaphore.Release();
            }
        }
    }
}
