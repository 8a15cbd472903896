/*
 * Holds the x, y, width and height float variables that alignment code reads and writes for one
 * object, plus a list of rule links shared with other holders. Anchor sets these variables and,
 * when a placement is linked, creates a rule through addAlignmentRule. addAlignmentRule stores the
 * same link in both the owner's list and the linked holder's list, so either side can find it. The
 * removal methods take a link out of both lists and call removeRule on its rule.
 */
using System.Collections.Generic;
using ni.utils.str;
using ni.utils.calc;

namespace ni.ui.alignment
{
    public class AlignmentHolder
    {
        private static readonly Str str_x = Str.create("x");
        private static readonly Str str_y = Str.create("y");
        private static readonly Str str_width = Str.create("width");
        private static readonly Str str_height = Str.create("height");

        private readonly CalcVarFloat myCalcVarX = new CalcVarFloat(str_x);
        private readonly CalcVarFloat myCalcVarY = new CalcVarFloat(str_y);
        private readonly CalcVarFloat myCalcVarHeight = new CalcVarFloat(str_height);
        private readonly CalcVarFloat myCalcVarWidth = new CalcVarFloat(str_width);


        /// <summary>
        /// Null until first needed. Reach it only through getAlignmentLinks, which creates it on
        /// demand.
        /// </summary>
        private List<RuleLink> myAlignmentLinks;

        /// <summary>
        /// One link object goes into both lists, and the removal methods depend on that shared
        /// reference to find it on each side.
        /// </summary>
        public void addAlignmentRule(AlignmentHolder linkedObject, CalcRule rule)
        {
            RuleLink link = new RuleLink();
            link.myCalcRule = rule;
            link.owner = this;
            link.linked = linkedObject;

            _addAlignmentRule(link);
            linkedObject._addAlignmentRule(link);
        }

        public void removeAlignmentRules(AlignmentHolder linkedObject)
        {
            List<RuleLink> alignmentLinks = getAlignmentLinks();
            for (int i = 0; i < alignmentLinks.Count; i++)
            {
                RuleLink l = alignmentLinks[i];
                if (l.owner == linkedObject || l.linked == linkedObject)
                {
                    _removeAlignmentRule(l);
                    linkedObject._removeAlignmentRule(l);
                    l.myCalcRule.removeRule();
                    // Removing l from this list shifts the next link into slot i, so i is stepped
                    // back to avoid skipping that link.
                    i--;
                }
            }
        }

        public void removeAlignmentRule(CalcRule rule)
        {
            List<RuleLink> alignmentLinks = getAlignmentLinks();
            for (int i = 0; i < alignmentLinks.Count; i++)
            {
                RuleLink l = alignmentLinks[i];
                if (l.myCalcRule == rule)
                {
                    l.owner._removeAlignmentRule(l);
                    l.linked._removeAlignmentRule(l);
                    l.myCalcRule.removeRule();
                }
            }
        }

        /// <summary>
        /// Matches links in either direction, whether this holder created the rule or linkedObject
        /// did.
        /// </summary>
        public bool hasAlignmentRule(AlignmentHolder linkedObject)
        {
            List<RuleLink> alignmentLinks = getAlignmentLinks();
            for (int i = 0; i < alignmentLinks.Count; i++)
            {
                RuleLink l = alignmentLinks[i];
                if (l.owner == linkedObject || l.linked == linkedObject)
                {
                    return true;
                }
            }

            return false;
        }

        public void removeAlignmentRules()
        {
            List<RuleLink> alignmentLinks = getAlignmentLinks();
            for (int i = 0; i < alignmentLinks.Count; i++)
            {
                RuleLink l = alignmentLinks[i];
                l.myCalcRule.removeRule();
                // Only the other holder's list changes inside the loop. This list is cleared once
                // afterwards, so the indexing stays valid while it runs.
                if (l.owner == this)
                {
                    l.linked._removeAlignmentRule(l);
                }
                else
                {
                    l.owner._removeAlignmentRule(l);
                }
            }
            alignmentLinks.Clear();
        }

        public CalcVarFloat getWidthCalcVar()
        {
            return myCalcVarWidth;
        }
		public CalcVarFloat getHeightCalcVar()
		{
			return myCalcVarHeight;
		}
		public CalcVarFloat getAbsoluteX()
		{
			return myCalcVarX;
		}
		public CalcVarFloat getAbsoluteY()
		{
			return myCalcVarY;
		}

        /// <summary>
        /// Creates the list on first use, so callers never see null.
        /// </summary>
        private List<RuleLink> getAlignmentLinks()
        {
            if (myAlignmentLinks == null)
            {
                myAlignmentLinks = new List<RuleLink>();
            }
            return myAlignmentLinks;
        }
        
        private void _addAlignmentRule(RuleLink link)
        {
		    getAlignmentLinks().Add(link);
	    }        

		private void _removeAlignmentRule(RuleLink link)
	    {
		    getAlignmentLinks().Remove(link);
	    }

	    /// <summary>
	    /// Pairs one rule with two holders: owner is the holder addAlignmentRule was called on, and
	    /// linked is the holder passed to it.
	    /// </summary>
	    class RuleLink
		{
            public AlignmentHolder owner, linked;

			public CalcRule myCalcRule;
		}
    }
}
