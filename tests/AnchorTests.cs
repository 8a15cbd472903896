/*
 * Checks Anchor placement against relative, whose top edge is at y 600 and bottom at 0, so y
 * counts upward. The named point on relative plus the offsets is where what's basis point lands.
 * Without the linked flag a call places what once; with it, later position or size changes move
 * what again, also along a chain.
 */
using ni.ui.alignment;
using Xunit;
using static ni.Tests.Objects;

namespace ni.Tests
{
    public class AnchorTests
    {
        [Fact]
        public void placeOnce()
        {
            AlignmentHolder relativeHolder = relative();
            AlignmentHolder whatHolder = what();

            Anchor.lt(whatHolder, relativeHolder, 5, -5, Anchor.TOP_LEFT);
            at(whatHolder, 5, 595);
            Anchor.cc(whatHolder, relativeHolder, 0, 0, Anchor.CENTER);
            at(whatHolder, 350, 320);
            Anchor.rb(whatHolder, relativeHolder, -10, 10, Anchor.BOTTOM_RIGHT);
            // rb: relative's bottom-right (800, 0) plus (-10, 10) gives (790, 10). Putting what's
            // bottom-right there gives x 690 and top 10 + 40 = 50.
            at(whatHolder, 690, 50);

            relativeHolder.getWidthCalcVar().setValue(1000);
            relativeHolder.getAbsoluteY().setValue(700);
            // what was placed without a link, so the changes above leave it where it was.
            at(whatHolder, 690, 50);
            Assert.False(whatHolder.hasAlignmentRule(relativeHolder));

            Anchor.samePosAs(whatHolder, relativeHolder);
            at(whatHolder, 0, 700);
            Anchor.sameSizeAs(whatHolder, relativeHolder);
            Assert.Equal(1000, whatHolder.getWidthCalcVar().asFloat());
            Assert.Equal(600, whatHolder.getHeightCalcVar().asFloat());
        }

        [Fact]
        public void placeLinkedFollowsChanges()
        {
            AlignmentHolder relativeHolder = relative();
            AlignmentHolder whatHolder = what();
            AlignmentHolder topLeftHolder = what();

            Anchor.rb(whatHolder, relativeHolder, -10, 10, Anchor.BOTTOM_RIGHT, true);
            Anchor.lt(topLeftHolder, relativeHolder, 5, -5, Anchor.BOTTOM_RIGHT, true);

            relativeHolder.getWidthCalcVar().setValue(1000);
            at(whatHolder, 890, 50);
            whatHolder.getWidthCalcVar().setValue(200);
            at(whatHolder, 790, 50);
            relativeHolder.getAbsoluteY().setValue(700);
            at(whatHolder, 790, 150);

            relativeHolder.getAbsoluteX().setValue(20);
            // lt with a BOTTOM_RIGHT basis: (20, 700) plus (5, -5) is (25, 695) for what's
            // bottom-right, so x is 25 - 100 and y is 695 + 40.
            at(topLeftHolder, -75, 735);
            topLeftHolder.getWidthCalcVar().setValue(200);
            topLeftHolder.getHeightCalcVar().setValue(50);
            // Resizing what alone re-runs the rule: x is 25 - 200 and y is 695 + 50.
            at(topLeftHolder, -175, 745);
        }

        [Fact]
        public void linksChain()
        {
            AlignmentHolder screen = relative();
            AlignmentHolder panel = make(0, 0, 200, 100).getAlignmentHolder();
            AlignmentHolder button = what();

            Anchor.cc(panel, screen, 0, 0, Anchor.CENTER, true);
            Anchor.samePosAs(button, panel, true);
            Anchor.sameWidthAs(button, panel, true);
            // Centered in the 800 by 600 screen, the panel's top-left is (300, 350), and button
            // copies it.
            at(button, 300, 350);

            screen.getWidthCalcVar().setValue(1000);
            screen.getHeightCalcVar().setValue(800);
            at(panel, 400, 250);
            at(button, 400, 250);

            panel.getWidthCalcVar().setValue(300);
            Assert.Equal(300, button.getWidthCalcVar().asFloat());
            // Widening the panel re-centers it at 500 - 150, and its linked button follows.
            at(button, 350, 250);
        }

        [Fact]
        public void placingRelativeToItselfThrows()
        {
            AlignmentHolder holder = what();

            The.E e = Assert.Throws<The.E>(() => Anchor.rb(holder, holder, 0, 0, Anchor.TOP_LEFT));
            // The check happens before any placement, and its message is fixed text.
            Assert.Equal("what == relative", e.Message);
            Assert.Throws<The.E>(() => Anchor.sameSizeAs(holder, holder, true));
            Assert.Throws<The.E>(() => Anchor.samePosAs(holder, holder));
        }
    }
}
