/*
 * Pairs a CommandAttribute with its string arguments as one value.
 */
namespace CUDLR {
    internal struct QueuedCommand {
        public CommandAttribute command;
        public string[] args;
    }
}
