/*
 * Immutable value types that package load progress as a set of LoadStatistic values plus one or
 * more timestamped LoadMessage entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MControls.Business{
    public struct LoadMessage{
        public string Message{ get; }
        public DateTime DateTime{ get; }

        public LoadMessage(string message){
            Message = message;
            // Stamped with the local time at construction.
            DateTime = DateTime.Now;
        }
    }

    public struct LoadProgress{
        public LoadStatistic[] Statistics { get; }
        public LoadMessage[] Messages { get; }

        public LoadProgress(LoadStatistic[] statistics, IEnumerable<LoadMessage> messages)
        {
            Statistics = statistics;
            // Copies the sequence into a new array, so later changes to the source leave Messages
            // unchanged.
            Messages = messages.ToArray();
        }

        public LoadProgress(LoadStatistic[] statistics, LoadMessage message)
        {
            Statistics = statistics;
            Messages = new []{ message };
        }
    }
}
