/*
 * Checks that removing alignment rules cuts the link in both directions and stops further updates,
 * while rules tied to other holders keep working. A position that stays fixed after its source
 * changes shows the rule is gone.
 */
using ni.ui.alignment;
using ni.utils.calc;
using ni.utils.str;
using Xunit;
using static ni.Tests.Objects;

namespace ni.Tests
{
    public class AlignmentHolderTests
    {
        [Fact]
        public void removeAlignmentRulesWithOneObjectKeepsTheOthers()
        {
            AlignmentHolder relativeHolder = relative();
            AlignmentHolder third = what();
            AlignmentHolder whatHolder = what();

            // what is linked to relative for position and to third for height, so the test can
            // tell removing one link apart from removing the other.
            Anchor.rb(whatHolder, relativeHolder, -10, 10, Anchor.BOTTOM_RIGHT, true);
            Anchor.sameHeightAs(whatHolder, third, true);
            Assert.True(whatHolder.hasAlignmentRule(relativeHolder));
            Assert.True(relativeHolder.hasAlignmentRule(whatHolder));

            whatHolder.removeAlignmentRules(relativeHolder);
            Assert.False(whatHolder.hasAlignmentRule(relativeHolder));
            Assert.False(relativeHolder.hasAlignmentRule(whatHolder));
            relativeHolder.getWidthCalcVar().setValue(1000);
            // 690 is 800 - 100 - 10, the old placement; a live rule would have moved it to 890.
            at(whatHolder, 690, 50);

            third.getHeightCalcVar().setValue(70);
            Assert.Equal(70, whatHolder.getHeightCalcVar().asFloat());
        }

        [Fact]
        public void removeAlignmentRuleTakesOffThatRule()
        {
            AlignmentHolder relativeHolder = relative();
            AlignmentHolder whatHolder = what();
            CalcRule rule = new CalcRule(Str.Empty, whatHolder.getAbsoluteX());
            whatHolder.addAlignmentRule(relativeHolder, rule);
            // calculateNow is false because the delegate is only assigned on the next line;
            // calculating here would invoke a null delegate.
            rule.addSourceValue(relativeHolder.getAbsoluteX(), false);
            rule.delegateCalcFunction = delegate { return rule.getSourceValues()[0].getValue() + 1; };
            relativeHolder.getAbsoluteX().setValue(10);
            at(whatHolder, 11, 0);

            // Removal is called on the source side, yet it clears the link as seen from both
            // holders.
            relativeHolder.removeAlignmentRule(rule);
            Assert.False(whatHolder.hasAlignmentRule(relativeHolder));
            Assert.False(relativeHolder.hasAlignmentRule(whatHolder));
            relativeHolder.getAbsoluteX().setValue(20);
            at(whatHolder, 11, 0);
        }

        [Fact]
        public void removeAllAlignmentRules()
        {
            AlignmentHolder relativeHolder = relative();
            AlignmentHolder third = what();
            AlignmentHolder whatHolder = what();
            Anchor.cc(whatHolder, relativeHolder, 0, 0, Anchor.CENTER, true);
            Anchor.sameHeightAs(whatHolder, third, true);

            whatHolder.removeAlignmentRules();
            Assert.False(relativeHolder.hasAlignmentRule(whatHolder));
            Assert.False(third.hasAlignmentRule(whatHolder));
            relativeHolder.getWidthCalcVar().setValue(1000);
            third.getHeightCalcVar().setValue(70);
            // The centered values stay: x 350 is (800 - 100) / 2 and y 320 is 600 - (600 - 40) /
            // 2.
            at(whatHolder, 350, 320);
            Assert.Equal(40, whatHolder.getHeightCalcVar().asFloat());
        }
    }
}
