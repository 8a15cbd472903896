/*
 * Game object that owns exactly one AlignmentHolder, created with it and returned on every call.
 */
using ni.ui.alignment;

namespace ni.game.based
{
    public class BaseObject
    {
        public delegate void LayoutDelegate();

        private readonly AlignmentHolder myAlignmentHolder = new AlignmentHolder();

        public AlignmentHolder getAlignmentHolder()
        {
            return myAlignmentHolder;
        }
    }
}
