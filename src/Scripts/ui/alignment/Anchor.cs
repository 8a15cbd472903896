/*
 * Places one alignment holder relative to another by writing its x, y, width or height variables,
 * and can also create a CalcRule that recomputes the value. Each Anchor instance is a basis: a
 * pair of correctors that shift the placed holder by its own full or half width and height, so
 * that its chosen point (a corner, an edge midpoint or the center) lands on the target point. Each
 * public entry point combines one x helper (left, right or cX) with one y helper (top, bottom or
 * cY). Each helper computes its value through a matching underscore function and sets it at once.
 * When isLinked is true, the helper also registers a rule in both holders and gives it a delegate
 * that calls the same function. Y here is the top edge and grows upward, so the bottom is y minus
 * height.
 */
using System.Reflection;
using ni.utils.calc;
using ni.utils.str;

namespace ni.ui.alignment
{
    public sealed class Anchor
    {
        /// <summary>
        /// Each instance pairs an x corrector with a y corrector, and a null corrector adds 0,
        /// leaving the left or top edge on the target. ToString recovers these field names by
        /// reflection, so renaming a field changes what serialize writes.
        /// </summary>
        public static readonly Anchor TOP = new Anchor(correctByHalfWidth, null);
        public static readonly Anchor TOP_RIGHT = new Anchor(correctByWidth, null);
        public static readonly Anchor RIGHT = new Anchor(correctByWidth, correctByHalfHeight);
        public static readonly Anchor BOTTOM_RIGHT = new Anchor(correctByWidth, correctByHeight);
        public static readonly Anchor BOTTOM = new Anchor(correctByHalfWidth, correctByHeight);
        public static readonly Anchor BOTTOM_LEFT = new Anchor(null, correctByHeight);
        public static readonly Anchor LEFT = new Anchor(null, correctByHalfHeight);
        public static readonly Anchor TOP_LEFT = new Anchor(null, null);
        public static readonly Anchor CENTER = new Anchor(correctByHalfWidth, correctByHalfHeight);

        delegate float CorrectorDelegate(AlignmentHolder alignmentHolder);

        private readonly CorrectorDelegate xCorrector;
        private readonly CorrectorDelegate yCorrector;

        private Anchor(CorrectorDelegate xCorrector, CorrectorDelegate yCorrector)
        {
            this.xCorrector = xCorrector;
            this.yCorrector = yCorrector;
        }

        // the name of its field, as Layout.unSerialize reads it
        public override string ToString()
        {
            foreach (FieldInfo field in typeof(Anchor).GetFields())
            {
                if (field.GetValue(null) == this)
                {
                    return field.Name;
                }
            }
            return base.ToString();
        }

        /// <summary>
        /// Gives the offset of the basis point from the holder's left edge along x. It is 0 for
        /// TOP_LEFT, LEFT and BOTTOM_LEFT, which have no x corrector.
        /// </summary>
        private float getOffsetX(AlignmentHolder alignmentHolder)
        {
            if (xCorrector != null)
            {
                return xCorrector(alignmentHolder);
            }
            return 0;
        }

        /// <summary>
        /// Gives the y counterpart. It is 0 for TOP, TOP_RIGHT and TOP_LEFT, which have no y
        /// corrector.
        /// </summary>
        private float getOffsetY(AlignmentHolder alignmentHolder)
        {
            if (yCorrector != null)
            {
                return yCorrector(alignmentHolder);
            }
            return 0;
        }

        /// <summary>
        /// The x correctors are negative. Anchoring by the right edge moves x left by the holder's
        /// own width, so its right edge meets the target. For example, a width of 50 gives -50.
        /// </summary>
        private static float correctByWidth(AlignmentHolder alignmentHolder)
        {
            return -alignmentHolder.getWidthCalcVar().asFloat();
        }
        private static float correctByHalfWidth(AlignmentHolder alignmentHolder)
        {
            return -alignmentHolder.getWidthCalcVar().asFloat() / 2;
        }
        /// <summary>
        /// The y correctors are positive because y grows upward. Anchoring by the bottom raises the
        /// top by the holder's height so that the bottom, y minus height, meets the target. For
        /// example, a target of 300 with height 40 gives y 340 and bottom 300.
        /// </summary>
        private static float correctByHeight(AlignmentHolder alignmentHolder)
        {
            return alignmentHolder.getHeightCalcVar().asFloat();
        }
        private static float correctByHalfHeight(AlignmentHolder alignmentHolder)
        {
            return alignmentHolder.getHeightCalcVar().asFloat() / 2;
        }

        /// <summary>
        /// Creates a rule that writes targetVar and records it in both holders, so
        /// removeAlignmentRules on either holder can find it. Equal holders throw, because one link
        /// would otherwise be added twice to one list.
        /// </summary>
        private static CalcRule _createRule(AlignmentHolder what, AlignmentHolder relative, Str name, CalcVarFloat targetVar)
        {
            if (what == relative)
                throw new The.E("what == relative");

            var rule = new CalcRule(name, targetVar);
            what.addAlignmentRule(relative, rule);
            return rule;
        }

        /// <summary>
        /// The target x is the relative holder's horizontal center plus the offset, and the basis
        /// then shifts the placed holder. For example, with relative x 100, relative width 200,
        /// placed width 50 and a CENTER basis: 100 + 100 + 0 - 25 = 175. The placed holder then
        /// spans 175 to 225, centered on 200.
        /// </summary>
        private static float _cX(AlignmentHolder what, AlignmentHolder relative, float offsetX, Anchor basis)
        {
            if (what == relative)
                throw new The.E("what == relative");

            float halfWidth = relative.getWidthCalcVar().asFloat() / 2F;
            return relative.getAbsoluteX().asFloat() + halfWidth + offsetX + basis.getOffsetX(what);
        }
        private static float _cY(AlignmentHolder what, AlignmentHolder relative, float offsetY, Anchor basis)
        {
            if (what == relative)
                throw new The.E("what == relative");

            // Half the height is subtracted because y is the top edge and grows upward, so the
            // vertical center lies at y minus half the height.
            float halfHeight = -relative.getHeightCalcVar().asFloat() / 2F;
            return relative.getAbsoluteY().asFloat() + halfHeight + offsetY + basis.getOffsetY(what);
        }

        /// <summary>
        /// The target x is the relative holder's left edge. With a TOP_LEFT basis and offset 10,
        /// the placed left edge sits 10 to the right of it.
        /// </summary>
        private static float _left(AlignmentHolder what, AlignmentHolder relative, float offsetX, Anchor basis, bool isLinked = false)
        {
            if (what == relative)
                throw new The.E("what == relative");

            return relative.getAbsoluteX().asFloat() + offsetX + basis.getOffsetX(what);
        }
        /// <summary>
        /// The target x is the relative right edge, x plus width. A RIGHT basis then pulls back by
        /// the placed width so that both right edges meet. For example, 100 + 200 + 0 - 50 gives x
        /// 250.
        /// </summary>
        private static float _right(AlignmentHolder what, AlignmentHolder relative, float offsetX, Anchor basis, bool isLinked = false)
        {
            if (what == relative)
                throw new The.E("what == relative");

            return relative.getAbsoluteX().asFloat() + relative.getWidthCalcVar().asFloat() + offsetX + basis.getOffsetX(what);
        }

        /// <summary>
        /// The target y is the relative holder's top edge.
        /// </summary>
        private static float _top(AlignmentHolder what, AlignmentHolder relative, float offsetY, Anchor basis, bool isLinked = false)
        {
            if (what == relative)
                throw new The.E("what == relative");

            return relative.getAbsoluteY().asFloat() + offsetY + basis.getOffsetY(what);
        }
        /// <summary>
        /// The target y is the relative holder's bottom edge, y minus height. For example, relative
        /// y 300 and height 100 give 200, and a BOTTOM basis with placed height 40 makes the result
        /// 240.
        /// </summary>
        private static float _bottom(AlignmentHolder what, AlignmentHolder relative, float offsetY, Anchor basis, bool isLinked = false)
        {
            if (what == relative)
                throw new The.E("what == relative");

            return relative.getAbsoluteY().asFloat() - relative.getHeightCalcVar().asFloat() + offsetY + basis.getOffsetY(what);
        }

        ////////////X direction
        private static void cX(AlignmentHolder what, AlignmentHolder relative, float offsetX, Anchor basis, bool isLinked = false)
        {
            if (what == relative)
                throw new The.E("what == relative");

            what.getAbsoluteX().setValue(_cX(what, relative, offsetX, basis));
            if (isLinked)
            {
                var rule = _createRule(what, relative, Str.Empty, what.getAbsoluteX());

                rule.addSourceValue(relative.getAbsoluteX(), false);
                rule.addSourceValue(relative.getWidthCalcVar(), false);
                rule.addSourceValue(what.getWidthCalcVar(), false);

                rule.delegateCalcFunction = delegate { return _cX(what, relative, offsetX, basis); };
            }
        }
        /// <summary>
        /// The sources leave out the relative width because _left reads only the relative x. The
        /// placed width is listed because the basis correctors may read it.
        /// </summary>
        private static void left(AlignmentHolder what, AlignmentHolder relative, float offsetX, Anchor basis, bool isLinked = false)
        {
            if (what == relative)
                throw new The.E("what == relative");

            what.getAbsoluteX().setValue(_left(what, relative, offsetX, basis, isLinked));
            if (isLinked)
            {
                var rule = _createRule(what, relative, Str.Empty, what.getAbsoluteX());

                rule.addSourceValue(relative.getAbsoluteX(), false);
                rule.addSourceValue(what.getWidthCalcVar(), false);

                rule.delegateCalcFunction = delegate { return _left(what, relative, offsetX, basis, isLinked); };
            }
        }
        /// <summary>
        /// The sources match what _right reads: the relative x and width, plus the placed width for
        /// the basis corrector.
        /// </summary>
        private static void right(AlignmentHolder what, AlignmentHolder relative, float offsetX, Anchor basis, bool isLinked = false)
        {
            if (what == relative)
                throw new The.E("what == relative");

            what.getAbsoluteX().setValue(_right(what, relative, offsetX, basis, isLinked));
            if (isLinked)
            {
                var rule = _createRule(what, relative, Str.Empty, what.getAbsoluteX());

                rule.addSourceValue(relative.getAbsoluteX(), false);
                rule.addSourceValue(relative.getWidthCalcVar(), false);
                rule.addSourceValue(what.getWidthCalcVar(), false);

                rule.delegateCalcFunction = delegate { return _right(what, relative, offsetX, basis, isLinked); };
            }
        }
        ////////////Y direction
        private static void cY(AlignmentHolder what, AlignmentHolder relative, float offsetY, Anchor basis, bool isLinked = false)
        {
            if (what == relative)
                throw new The.E("what == relative");

            what.getAbsoluteY().setValue(_cY(what, relative, offsetY, basis));
            if (isLinked)
            {
                var rule = _createRule(what, relative, Str.Empty, what.getAbsoluteY());

                rule.addSourceValue(relative.getAbsoluteY(), false);
                rule.addSourceValue(relative.getHeightCalcVar(), false);
                rule.addSourceValue(what.getHeightCalcVar(), false);

                rule.delegateCalcFunction = delegate { return _cY(what, relative, offsetY, basis); };
            }
        }
        /// <summary>
        /// The sources are the relative y and the placed height. The relative height is left out
        /// because _top does not read it.
        /// </summary>
        private static void top(AlignmentHolder what, AlignmentHolder relative, float offsetY, Anchor basis, bool isLinked = false)
        {
            if (what == relative)
                throw new The.E("what == relative");

            what.getAbsoluteY().setValue(_top(what, relative, offsetY, basis, isLinked));
            if (isLinked)
            {
                var rule = _createRule(what, relative, Str.Empty, what.getAbsoluteY());

                rule.addSourceValue(relative.getAbsoluteY(), false);
                rule.addSourceValue(what.getHeightCalcVar(), false);

                rule.delegateCalcFunction = delegate { return _top(what, relative, offsetY, basis, isLinked); };
            }
        }
        /// <summary>
        /// The sources include the relative height because the bottom edge is y minus that height.
        /// </summary>
        private static void bottom(AlignmentHolder what, AlignmentHolder relative, float offsetY, Anchor basis, bool isLinked = false)
        {
            if (what == relative)
                throw new The.E("what == relative");

            what.getAbsoluteY().setValue(_bottom(what, relative, offsetY, basis, isLinked));
            if (isLinked)
            {
                var rule = _createRule(what, relative, Str.Empty, what.getAbsoluteY());

                rule.addSourceValue(relative.getAbsoluteY(), false);
                rule.addSourceValue(relative.getHeightCalcVar(), false);
                rule.addSourceValue(what.getHeightCalcVar(), false);

                rule.delegateCalcFunction = delegate { return _bottom(what, relative, offsetY, basis, isLinked); };
            }
        }
        ////////////////////

        public static void cc(AlignmentHolder what, AlignmentHolder relative, float offsetX, float offsetY, Anchor basis, bool isLinked = false)
        {
            cX(what, relative, offsetX, basis, isLinked);
            cY(what, relative, offsetY, basis, isLinked);
        }

        /// <summary>
        /// Copies the width first, then the height. When linked, it creates one rule per dimension.
        /// </summary>
        public static void sameSizeAs(AlignmentHolder what, AlignmentHolder relative, bool isLinked = false)
        {
            sameWidthAs(what, relative, isLinked);
            sameHeightAs(what, relative, isLinked);
        }
        /// <summary>
        /// Copies the relative width now. The linked rule's delegate returns its only source, the
        /// relative width variable, so a recomputation yields that width unchanged.
        /// </summary>
        public static void sameWidthAs(AlignmentHolder what, AlignmentHolder relative, bool isLinked = false)
        {
            if (what == relative)
                throw new The.E("what == relative");

            what.getWidthCalcVar().setValue(relative.getWidthCalcVar().asFloat());
            if (isLinked)
            {
                var calcRuleWidth = _createRule(what, relative, Str.Empty, what.getWidthCalcVar());
                calcRuleWidth.addSourceValue(relative.getWidthCalcVar(), false);
                calcRuleWidth.delegateCalcFunction = delegate { return calcRuleWidth.getSourceValues()[0].getValue(); };
            }
        }
        /// <summary>
        /// Copies the height in the same way as sameWidthAs copies the width, with the relative
        /// height as the rule's only source.
        /// </summary>
        public static void sameHeightAs(AlignmentHolder what, AlignmentHolder relative, bool isLinked = false)
        {
            if (what == relative)
                throw new The.E("what == relative");

            what.getHeightCalcVar().setValue(relative.getHeightCalcVar().asFloat());
            if (isLinked)
            {
                var calcRule = _createRule(what, relative, Str.Empty, what.getHeightCalcVar());
                calcRule.addSourceValue(relative.getHeightCalcVar(), false);
                calcRule.delegateCalcFunction = delegate { return calcRule.getSourceValues()[0].getValue(); };
            }
        }
        /// <summary>
        /// Copies only the top-left corner and leaves the sizes as they were. When linked, it
        /// creates separate rules for x and y.
        /// </summary>
        public static void samePosAs(AlignmentHolder what, AlignmentHolder relative, bool isLinked = false)
        {
            if (what == relative)
                throw new The.E("what == relative");

            what.getAbsoluteX().setValue(relative.getAbsoluteX().asFloat());
            what.getAbsoluteY().setValue(relative.getAbsoluteY().asFloat());

            if (isLinked)
            {
                var calcRuleX = _createRule(what, relative, Str.Empty, what.getAbsoluteX());
                calcRuleX.addSourceValue(relative.getAbsoluteX(), false);
                calcRuleX.delegateCalcFunction = delegate { return calcRuleX.getSourceValues()[0].getValue(); };

                var calcRuleY = _createRule(what, relative, Str.Empty, what.getAbsoluteY());
                calcRuleY.addSourceValue(relative.getAbsoluteY(), false);
                calcRuleY.delegateCalcFunction = delegate { return calcRuleY.getSourceValues()[0].getValue(); };
            }
        }

        #region Base operation

        /// <summary>
        /// The first letter selects the relative holder's target along x (l, r, c) and the second
        /// selects it along y (t, b, c). For example, lt with a TOP_LEFT basis and offsets 5, -5
        /// puts the placed top-left corner 5 to the right and 5 below, since y grows upward.
        /// </summary>
        public static void lt(AlignmentHolder what, AlignmentHolder relative, float offsetX, float offsetY, Anchor basis, bool isLinked = false)
        {
            left(what, relative, offsetX, basis, isLinked);
            top(what, relative, offsetY, basis, isLinked);
        }
        public static void rt(AlignmentHolder what, AlignmentHolder relative, float offsetX, float offsetY, Anchor basis, bool isLinked = false)
        {
            right(what, relative, offsetX, basis, isLinked);
            top(what, relative, offsetY, basis, isLinked);
        }
        public static void lb(AlignmentHolder what, AlignmentHolder relative, float offsetX, float offsetY, Anchor basis, bool isLinked = false)
        {
            left(what, relative, offsetX, basis, isLinked);
            bottom(what, relative, offsetY, basis, isLinked);
        }
        /// <summary>
        /// With a BOTTOM_RIGHT basis the two bottom-right corners meet: x = rx + rw - w and y = ry
        /// - rh + h.
        /// </summary>
        public static void rb(AlignmentHolder what, AlignmentHolder relative, float offsetX, float offsetY, Anchor basis, bool isLinked = false)
        {
            right(what, relative, offsetX, basis, isLinked);
            bottom(what, relative, offsetY, basis, isLinked);
        }

        public static void ct(AlignmentHolder what, AlignmentHolder relative, float offsetX, float offsetY, Anchor basis, bool isLinked = false)
        {
            cX(what, relative, offsetX, basis, isLinked);
            top(what, relative, offsetY, basis, isLinked);
        }
        public static void cb(AlignmentHolder what, AlignmentHolder relative, float offsetX, float offsetY, Anchor basis, bool isLinked = false)
        {
            cX(what, relative, offsetX, basis, isLinked);
            bottom(what, relative, offsetY, basis, isLinked);
        }
        /// <summary>
        /// Sets the left edge and centers the holder vertically. For example, a LEFT basis lines up
        /// the placed holder's left-edge midpoint with the relative left-edge midpoint.
        /// </summary>
        public static void lc(AlignmentHolder what, AlignmentHolder relative, float offsetX, float offsetY, Anchor basis, bool isLinked = false)
        {
            left(what, relative, offsetX, basis, isLinked);
            cY(what, relative, offsetY, basis, isLinked);
        }
        public static void rc(AlignmentHolder what, AlignmentHolder relative, float offsetX, float offsetY, Anchor basis, bool isLinked = false)
        {
            right(what, relative, offsetX, basis, isLinked);
            cY(what, relative, offsetY, basis, isLinked);
        }

        #endregion
    }
}
