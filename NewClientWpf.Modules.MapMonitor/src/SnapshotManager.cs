/*
 * Runs queued DeviceSnapshot jobs one at a time on a background polling loop. Callers enqueue jobs
 * with AddNewSnapshotTask. The loop, started by the singleton's constructor, dequeues a job only
 * while _canSnapshot is true, clears the flag, and runs the job on its own task. _canSnapshot is
 * set again from the bool carried by SnapshotFinishedEvent, which a job publishes when it ends.
 * ClosingShellEvent sets _stopSnapshot so the loop exits on its next pass.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Events;

namespace NewClientWpf.Modules.MapMonitor
{
    public class SnapshotManager
    {
        public static readonly SnapshotManager Instance = new SnapshotManager();
        private readonly IEventAggregator _eventAggregator;
        private readonly ConcurrentQueue<DeviceSnapshot> _snapshotQueue = new ConcurrentQueue<DeviceSnapshot>();
        /// <summary>
        /// Volatile because event handlers write these flags on other threads while the polling
        /// loop reads them.
        /// </summary>
        private volatile bool _canSnapshot = true;
        private volatile bool _stopSnapshot;
        /// <summary>
        /// Every started job is added here, so each one stays referenced by the manager.
        /// </summary>
        private List<DeviceSnapshot> LsDevSnap = new List<DeviceSnapshot>();
        private SnapshotManager()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Subscribe();
            StartSnapshotTask();
        }
        private void Subscribe()
        {
            _eventAggregator.GetEvent<SnapshotFinishedEvent>().Subscribe(canSnapshot =>
            {
                _canSnapshot = canSnapshot;
            });

            // Handled on the publisher thread, so the flag is already set when Publish returns;
            // the loop leaves at the start of its next pass, within about 10 ms.
            _eventAggregator.GetEvent<ClosingShellEvent>().Subscribe(p =>
            {
                _stopSnapshot = true;
                CommonHelper.LogDebug("stop snapshot thread...");
            }, ThreadOption.PublisherThread);
        }

        /// <summary>
        /// Polls every 10 ms and, under the same lock the producer uses, dequeues one job and
        /// starts it on its own task once the previous job has ended (SnapshotFinishedEvent).
        /// </summary>
        public void StartSnapshotTask()
        {
            Task.Factory.StartNew(() =>
            {
                while (true)
                {
                    if (_stopSnapshot) break;
                    lock (_snapshotQueue)
                    {
                        if (_canSnapshot && !_snapshotQueue.IsEmpty)
                        {
                            _canSnapshot = false;
                            if (_snapshotQueue.TryDequeue(out var tsk))
                            {
                                LsDevSnap.Add(tsk);
                                Task.Factory.StartNew(() =>
                                {
                                    tsk.SnapShot();
                                });
                            }
                        }
                    }

                    Thread.Sleep(10);
                }
            });
        }

        public void AddNewSnapshotTask(DeviceSnapshot newTask)
        {
            lock (_snapshotQueue)
            {
                _snapshotQueue.Enqueue(newTask);
            }
        }
    }
}
