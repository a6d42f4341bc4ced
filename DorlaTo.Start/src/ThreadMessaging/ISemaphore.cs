/*
 * Declares semaphore operations: acquire, acquire with a timeout, and release.
 */
using System;

namespace ThreadMessaging
{
    public interface ISemaphore
    {
        bool Acquire();

        void Acquire(TimeSpan timeout);

        void Release();
    }
}
