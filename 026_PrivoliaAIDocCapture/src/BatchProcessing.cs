using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Privolia.UI.Controls;

namespace Privolia.AIDocCapture
{
    /// <summary>
    /// Runs one job per task behind a single ProcessingTask (shown by the processing dialog), at
    /// most maxConcurrent jobs at once. After each job the count-down line shows DefaultCountDownMsg
    /// with the number done ({0}) and the total ({1}). The ProcessingTask's result is the task list;
    /// the batch fails with DefaultFailMsg when no job succeeded, unless AllowNoSuccess.
    /// </summary>
    public class BatchProcessing<T> where T : IProcessTask
    {
        private readonly int m_maxConcurrent;

        public BatchProcessing(int maxConcurrent)
        {
            m_maxConcurrent = Math.Max(1, maxConcurrent);
        }

        public string DefaultProcessingMsg { get; set; }
        public string DefaultFailMsg { get; set; }
        public string DefaultCountDownMsg { get; set; }
        public bool AllowNoSuccess { get; set; }
        public Func<T, Task<bool>> ActualProcessOneTask { get; set; }

        public ProcessingTask CreateProcessingTask(List<T> tasks)
        {
            var processingTask = new ProcessingTask
            {
                ProcessingMsg = DefaultProcessingMsg,
                FailingMsg = DefaultFailMsg,
                TaskData = tasks,
            };
            processingTask.DoActualTaskAsyncCountdown += async (taskData, countDown) =>
            {
                var list = (List<T>)taskData;
                int done = 0, succeeded = 0;
                using (var slots = new SemaphoreSlim(m_maxConcurrent))
                {
                    await Task.WhenAll(list.Select(async task =>
                    {
                        await slots.WaitAsync();
                        try
                        {
                            if (await ActualProcessOneTask(task))
                                Interlocked.Increment(ref succeeded);
                        }
                        finally
                        {
                            slots.Release();
                            int count = Interlocked.Increment(ref done);
                            if (countDown != null && DefaultCountDownMsg != null)
                                countDown.SetCountDownMsg(string.Format(DefaultCountDownMsg, count, list.Count));
                        }
                    }));
                }
                if (succeeded == 0 && list.Count > 0 && !AllowNoSuccess)
                    throw new ProcessingException(DefaultFailMsg, null);
                return list;
            };
            return processingTask;
        }
    }
}
