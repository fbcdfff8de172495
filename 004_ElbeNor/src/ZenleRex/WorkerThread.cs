using System;
using System.Collections.Generic;
using System.Threading;

namespace ZenleRex
{
	/// <summary>
	/// One background thread that runs the queued tasks in order, so web requests do not hold up the
	/// window. Stop ends the thread once the running task is done.
	/// </summary>
	public class WorkerThread
	{
		private readonly Queue<Action> _tasks = new Queue<Action>();
		private Thread _thread;
		private bool _stopped;

		/// <summary>Queues a task; the thread starts with the first one.</summary>
		public void Run(Action task)
		{
			lock (_tasks)
			{
				_tasks.Enqueue(task);
				_stopped = false;
				if (_thread == null)
				{
					_thread = new Thread(Loop);
					_thread.IsBackground = true;
					_thread.Start();
				}
				Monitor.Pulse(_tasks);
			}
		}

		/// <summary>Drops the tasks not started and ends the thread.</summary>
		public void Stop()
		{
			lock (_tasks)
			{
				_stopped = true;
				_tasks.Clear();
				Monitor.Pulse(_tasks);
			}
		}

		/// <summary>Waits until the queued tasks are done or the worker is stopped.</summary>
		public bool Wait(int milliseconds)
		{
			Thread t = _thread;
			return t == null || t.Join(milliseconds);
		}

		private void Loop()
		{
			while (true)
			{
				Action task;
				lock (_tasks)
				{
					while (_tasks.Count == 0 && !_stopped)
						Monitor.Wait(_tasks);
					if (_tasks.Count == 0)
					{
						_thread = null;
						return;
					}
					task = _tasks.Dequeue();
				}
				task();
				lock (_tasks)
				{
					if (_tasks.Count == 0)
					{
						_thread = null;
						return;
					}
				}
			}
		}
	}
}
