// Part of the HOTween replacement: what a tweener and a sequence share.
namespace Holoville.HOTween
{
    public abstract class ABSTweenComponent
    {
        internal bool killed;

        public void Kill()
        {
            killed = true;
        }

        /// <summary>
        /// Moves on by the given time; true once finished, with the time left over.
        /// </summary>
        internal abstract bool Advance(ref float elapsed);

        internal abstract void Rewind();
    }
}
