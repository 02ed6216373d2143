// Stand-in for the STK host's command result, not the real object model: the lines of one reply.
namespace AGI.STKUtil
{
    public interface IAgExecCmdResult
    {
        string this[int index] { get; }
    }

    internal class AgExecCmdResult : IAgExecCmdResult
    {
        private readonly string[] lines;

        internal AgExecCmdResult(params string[] lines)
        {
            this.lines = lines;
        }

        public string this[int index]
        {
            get { return lines[index]; }
        }
    }
}
