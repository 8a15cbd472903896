/*
 * Stores a one-shot placement of one game object against another as a serializable object. Each
 * Layout subclass maps to one Anchor entry point and applies it to the two objects' alignment
 * holders in execute, with isLinked false, so values are written once and no rule is created.
 * serialize writes an anchor tag for the subclass, then the basis and offsets. create reads that
 * tag back to build the subclass and then calls unSerialize to restore the basis and offsets.
 * LayoutDelegate wraps a callback instead and cannot be serialized.
 */
using UnityEngine;

using ni.game.based;
using ni.serialization;

namespace ni.ui.alignment
{
    public abstract class Layout : ISerializable
    {
        /// <summary>
        /// Set only by the full constructor, and null when the parameterless constructor is used,
        /// as LayoutDelegate does.
        /// </summary>
        protected readonly BaseObject myWhat;
        protected readonly BaseObject myRelative;

        protected Anchor myBasis;


        /// <summary>
        /// Leaves both objects and the basis null, so it suits only subclasses whose execute and
        /// serialize do not read them.
        /// </summary>
        protected Layout()
        {
        }

        protected Layout(BaseObject what, BaseObject relative, Anchor basis, float offsetX = 0, float offsetY = 0)
        {
            if (what == null)
                throw new The.E("what must not be null");

            if (relative == null)
                throw new The.E("relative must not be null");

            myWhat = what;
            myRelative = relative;

            // A null basis falls back to TOP_LEFT. _create passes null here and relies on
            // unSerialize to set the real basis afterwards.
            myBasis = basis;
            if (myBasis == null)
            {
                myBasis = Anchor.TOP_LEFT;
            }

            OffsetX = offsetX;
            OffsetY = offsetY;
        }

        public float OffsetX
        {
            get;
            set;
        }
        public float OffsetY
        {
            get;
            set;
        }

        public virtual void execute()
        {
        }

        /// <summary>
        /// The order matters: the subclass is built with a TOP_LEFT basis and zero offsets, and
        /// unSerialize then overwrites both from the same serializer.
        /// </summary>
        public static Layout create(BaseObject what, BaseObject relative, JsonSerializer serializer)
        {
            Layout layout = _create(what, relative, serializer);
            layout.unSerialize(serializer);
            return layout;
        }

        static Layout _create(BaseObject what, BaseObject relative, JsonSerializer serializer)
        {
            // A missing or unknown tag falls through to LT. These strings must match the tags the
            // subclasses write in serialize.
            string anchor = serializer.getString("anchor", "");

            if (anchor == "cc") return new CC(what, relative, null);
            if (anchor == "lb") return new LB(what, relative, null);
            if (anchor == "lc") return new LC(what, relative, null);
            if (anchor == "rt") return new RT(what, relative, null);
            if (anchor == "rb") return new RB(what, relative, null);
            if (anchor == "rc") return new RC(what, relative, null);
            if (anchor == "ct") return new CT(what, relative, null);
            if (anchor == "cb") return new CB(what, relative, null);

            if (anchor == "sameSizeAs") return new SameSizeAs(what, relative, null);
            return new LT(what, relative, null);

        }

        public virtual void serialize(JsonSerializer serializer) 
        {
            // Writes the basis as its Anchor field name, such as "CENTER", which unSerialize
            // matches back to the same instance.
            serializer.add("basis", myBasis.ToString());
            serializer.add("offsetX", OffsetX);
            serializer.add("offsetY", OffsetY);
        }

        public virtual void unSerialize(JsonSerializer serializer)
        {
            // Any unmatched name, including "TOP_LEFT" itself, an empty string or a missing key,
            // leaves TOP_LEFT.
            string basis = serializer.getString("basis", "");

            if (basis == "TOP") myBasis = Anchor.TOP;
            else
            if (basis == "LEFT") myBasis = Anchor.LEFT;
            else
            if (basis == "RIGHT") myBasis = Anchor.RIGHT;
            else
            if (basis == "BOTTOM") myBasis = Anchor.BOTTOM;

            else
            if (basis == "TOP_RIGHT") myBasis = Anchor.TOP_RIGHT;
            else
            if (basis == "BOTTOM_LEFT") myBasis = Anchor.BOTTOM_LEFT;
            else
            if (basis == "BOTTOM_RIGHT") myBasis = Anchor.BOTTOM_RIGHT;

            else
            if (basis == "CENTER") myBasis = Anchor.CENTER;

            else myBasis = Anchor.TOP_LEFT;

            // Missing offsets read as 0.
            OffsetX = serializer.getFloat("offsetX", 0);
            OffsetY = serializer.getFloat("offsetY", 0);
        }
    }

    /// <summary>
    /// A placement tagged "lt" that targets the relative holder's left and top edges.
    /// </summary>
    public class LT : Layout
    {
        public LT(BaseObject what, BaseObject relative, Anchor basis, float offsetX = 0, float offsetY = 0)
            : base (what, relative, basis, offsetX, offsetY)
        {
        }

        /// <summary>
        /// isLinked is false, so each call writes the position only once. The placed object does
        /// not follow later changes to the relative one unless execute runs again.
        /// </summary>
        public override void execute()
        {
            base.execute();
            Anchor.lt(myWhat.getAlignmentHolder(), myRelative.getAlignmentHolder(),
                OffsetX, OffsetY,
                myBasis,
                false);
        }

        /// <summary>
        /// The tag goes in before the base fields, and create reads it to choose this subclass.
        /// </summary>
        public override void serialize(JsonSerializer serializer)
        {
            serializer.add("anchor", "lt");
            base.serialize(serializer);
        }
    }

    /// <summary>
    /// Tagged "lb": targets the relative left edge and bottom edge.
    /// </summary>
    public class LB : Layout
    {
        public LB(BaseObject what, BaseObject relative, Anchor basis, float offsetX = 0, float offsetY = 0)
            : base(what, relative, basis, offsetX, offsetY)
        {
        }

        public override void execute()
        {
            base.execute();
            Anchor.lb(myWhat.getAlignmentHolder(), myRelative.getAlignmentHolder(),
                OffsetX, OffsetY,
                myBasis,
                false);
        }

        public override void serialize(JsonSerializer serializer)
        {
            serializer.add("anchor", "lb");
            base.serialize(serializer);
        }
    }
    
    /// <summary>
    /// Tagged "lc": targets the relative left edge and vertical center.
    /// </summary>
    public class LC : Layout
    {
        public LC(BaseObject what, BaseObject relative, Anchor basis, float offsetX = 0, float offsetY = 0)
            : base(what, relative, basis, offsetX, offsetY)
        {
        }

        public override void execute()
        {
            base.execute();
            Anchor.lc(myWhat.getAlignmentHolder(), myRelative.getAlignmentHolder(),
                OffsetX, OffsetY,
                myBasis,
                false);
        }

        public override void serialize(JsonSerializer serializer)
        {
            serializer.add("anchor", "lc");
            base.serialize(serializer);
        }
    }

    /// <summary>
    /// Tagged "rt": targets the relative right edge and top edge.
    /// </summary>
    public class RT : Layout
    {
        public RT(BaseObject what, BaseObject relative, Anchor basis, float offsetX = 0, float offsetY = 0)
            : base(what, relative, basis, offsetX, offsetY)
        {
        }

        public override void execute()
        {
            base.execute();
            Anchor.rt(myWhat.getAlignmentHolder(), myRelative.getAlignmentHolder(),
                OffsetX, OffsetY,
                myBasis,
                false);
        }
        
        public override void serialize(JsonSerializer serializer)
        {
            serializer.add("anchor", "rt");
            base.serialize(serializer);
        }
    }

    /// <summary>
    /// Tagged "rb": targets the relative right edge and bottom edge.
    /// </summary>
    public class RB : Layout
    {
        public RB(BaseObject what, BaseObject relative, Anchor basis, float offsetX = 0, float offsetY = 0)
            : base(what, relative, basis, offsetX, offsetY)
        {
        }

        public override void execute()
        {
            base.execute();
            Anchor.rb(myWhat.getAlignmentHolder(), myRelative.getAlignmentHolder(), 
                OffsetX, OffsetY,
                myBasis,
                false);
        }

        public override void serialize(JsonSerializer serializer)
        {
            serializer.add("anchor", "rb");
            base.serialize(serializer);
        }
    }
    
    /// <summary>
    /// Tagged "rc": targets the relative right edge and vertical center.
    /// </summary>
    public class RC : Layout
    {
        public RC(BaseObject what, BaseObject relative, Anchor basis, float offsetX = 0, float offsetY = 0)
            : base(what, relative, basis, offsetX, offsetY)
        {
        }

        public override void execute()
        {
            base.execute();
            Anchor.rc(myWhat.getAlignmentHolder(), myRelative.getAlignmentHolder(), 
                OffsetX, OffsetY,
                myBasis,
                false);
        }

        public override void serialize(JsonSerializer serializer)
        {
            serializer.add("anchor", "rc");
            base.serialize(serializer);
        }
    }
    
    /// <summary>
    /// Tagged "ct": targets the relative horizontal center and top edge.
    /// </summary>
    public class CT : Layout
    {
        public CT(BaseObject what, BaseObject relative, Anchor basis, float offsetX = 0, float offsetY = 0)
            : base(what, relative, basis, offsetX, offsetY)
        {
        }

        public override void execute()
        {
            base.execute();
            Anchor.ct(myWhat.getAlignmentHolder(), myRelative.getAlignmentHolder(), 
                OffsetX, OffsetY,
                myBasis,
                false);
        }

        public override void serialize(JsonSerializer serializer)
        {
            serializer.add("anchor", "ct");
            base.serialize(serializer);
        }
    }

    /// <summary>
    /// Tagged "cb": targets the relative horizontal center and bottom edge.
    /// </summary>
    public class CB : Layout
    {
        public CB(BaseObject what, BaseObject relative, Anchor basis, float offsetX = 0, float offsetY = 0)
            : base(what, relative, basis, offsetX, offsetY)
        {
        }

        public override void execute()
        {
            base.execute();
            Anchor.cb(myWhat.getAlignmentHolder(), myRelative.getAlignmentHolder(), 
                OffsetX, OffsetY,
                myBasis,
                false);
        }

        public override void serialize(JsonSerializer serializer)
        {
            serializer.add("anchor", "cb");
            base.serialize(serializer);
        }
    }
    
    /// <summary>
    /// Tagged "cc": targets the relative center on both axes.
    /// </summary>
    public class CC : Layout
    {
        public CC(BaseObject what, BaseObject relative, Anchor basis, float offsetX = 0, float offsetY = 0)
            : base(what, relative, basis, offsetX, offsetY)
        {
        }

        public override void execute()
        {
            base.execute();
            Anchor.cc(myWhat.getAlignmentHolder(), myRelative.getAlignmentHolder(), 
                OffsetX, OffsetY,
                myBasis,
                false);
        }

        public override void serialize(JsonSerializer serializer)
        {
            serializer.add("anchor", "cc");
            base.serialize(serializer);
        }
    }

    /// <summary>
    /// Copies width and height only. The basis and offsets are still stored and serialized, but
    /// execute does not read them.
    /// </summary>
    public class SameSizeAs : Layout
    {
        public SameSizeAs(BaseObject what, BaseObject relative, Anchor basis, float offsetX = 0, float offsetY = 0)
            : base(what, relative, basis, offsetX, offsetY)
        {
        }

        public override void execute()
        {
            base.execute();
            Anchor.sameSizeAs(myWhat.getAlignmentHolder(), myRelative.getAlignmentHolder(),
                false);
        }

        public override void serialize(JsonSerializer serializer)
        {
            serializer.add("anchor", "sameSizeAs");
            base.serialize(serializer);
        }
    }

    /// <summary>
    /// Runs a caller-supplied callback as its layout, using the parameterless base constructor, so
    /// it has no objects, basis or offsets.
    /// </summary>
    public class LayoutDelegate : Layout
    {
        readonly BaseObject.LayoutDelegate myLayoutDelegate;

        public LayoutDelegate(BaseObject.LayoutDelegate layoutDelegate)
        {
            if (layoutDelegate == null)
                throw new The.E("layoutDelegate must not be null");

            myLayoutDelegate = layoutDelegate;
        }

        public override void execute()
        {
            base.execute();
            myLayoutDelegate();
        }

        /// <summary>
        /// Always throws, and _create has no tag that would rebuild this type.
        /// </summary>
        public override void serialize(JsonSerializer serializer)
        {
            throw new The.E_NotSupported("Cannot be serialized");
        }
    }
}
