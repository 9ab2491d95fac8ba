// Part of the HOTween replacement: how often a sequence runs, -1 for ever.
namespace Holoville.HOTween
{
    public class SequenceParms
    {
        internal int loops = 1;

        public SequenceParms Loops(int loops)
        {
            this.loops = loops;
            return this;
        }
    }
}
