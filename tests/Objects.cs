/*
 * Test fixtures. make builds a BaseObject and sets its holder's position and size, and relative
 * and what give the standard frame and child. at asserts a holder's position.
 */
using ni.game.based;
using ni.ui.alignment;
using Xunit;

namespace ni.Tests
{
    static class Objects
    {
        public static BaseObject make(float x, float y, float width, float height)
        {
            BaseObject baseObject = new BaseObject();
            AlignmentHolder holder = baseObject.getAlignmentHolder();
            holder.getAbsoluteX().setValue(x);
            holder.getAbsoluteY().setValue(y);
            holder.getWidthCalcVar().setValue(width);
            holder.getHeightCalcVar().setValue(height);
            return baseObject;
        }

        // relative: x 0, y 600, 800 wide, 600 high
        public static AlignmentHolder relative()
        {
            return make(0, 600, 800, 600).getAlignmentHolder();
        }

        // what: 100 wide, 40 high
        public static AlignmentHolder what()
        {
            return make(0, 0, 100, 40).getAlignmentHolder();
        }

        public static void at(AlignmentHolder holder, float x, float y)
        {
            // Float equality is exact, so placements must come out exactly, which holds for the
            // whole-number sizes used here.
            Assert.Equal(x, holder.getAbsoluteX().asFloat());
            Assert.Equal(y, holder.getAbsoluteY().asFloat());
        }
    }
}
