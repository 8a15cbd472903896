/*
 * Checks that each Layout kind runs its Anchor placement when executed. It also checks that a
 * layout saved to JSON is rebuilt by Layout.create as the same kind, with the same basis and
 * offsets. executesAt runs a layout and asserts where myWhat ends up.
 */
using ni.game.based;
using ni.serialization;
using ni.ui.alignment;
using Xunit;
using static ni.Tests.Objects;

namespace ni.Tests
{
    public class LayoutTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from fresh objects sized
        /// like what() and relative().
        /// </summary>
        BaseObject myWhat = make(0, 0, 100, 40);
        BaseObject myRelative = make(0, 600, 800, 600);

        void executesAt(Layout layout, float x, float y)
        {
            layout.execute();
            at(myWhat.getAlignmentHolder(), x, y);
        }

        [Fact]
        public void eachLayoutRunsItsAnchorCall()
        {
            executesAt(new RB(myWhat, myRelative, Anchor.BOTTOM_RIGHT, -10, 10), 690, 50);
            // With a null basis, what's top-left goes to the named point; for example, LB puts it
            // at relative's bottom-left (0, 0).
            executesAt(new LT(myWhat, myRelative, null), 0, 600);
            executesAt(new LB(myWhat, myRelative, null), 0, 0);
            executesAt(new LC(myWhat, myRelative, null), 0, 300);
            executesAt(new RT(myWhat, myRelative, null), 800, 600);
            executesAt(new RC(myWhat, myRelative, null), 800, 300);
            executesAt(new CT(myWhat, myRelative, null), 400, 600);
            executesAt(new CB(myWhat, myRelative, null), 400, 0);
            executesAt(new CC(myWhat, myRelative, null), 400, 300);

            new SameSizeAs(myWhat, myRelative, null).execute();
            Assert.Equal(800, myWhat.getAlignmentHolder().getWidthCalcVar().asFloat());
            Assert.Equal(600, myWhat.getAlignmentHolder().getHeightCalcVar().asFloat());

            bool ran = false;
            // This delegate layout only runs the given code and places nothing.
            new LayoutDelegate(delegate { ran = true; }).execute();
            Assert.True(ran);
        }

        [Fact]
        public void savedLayoutComesBackWithItsBasisAndOffsets()
        {
            JsonSerializer serializer = new JsonSerializer();
            new CC(myWhat, myRelative, Anchor.CENTER, 5, -5).serialize(serializer);
            string json = serializer.ToString();
            // The keys and number format must match exactly, with offsets written as floats such
            // as 5.0.
            Assert.Equal("{\"anchor\":\"cc\",\"basis\":\"CENTER\",\"offsetX\":5.0,\"offsetY\":-5.0}", json);

            Layout layout = Layout.create(myWhat, myRelative, new JsonSerializer(json));
            Assert.IsType<CC>(layout);
            // The center (400, 300) plus (5, -5) is (405, 295) for what's center, so x is 405 - 50
            // and y is 295 + 20.
            executesAt(layout, 355, 315);
        }

        [Fact]
        public void createGivesTheSavedKind()
        {
            Assert.IsType<RB>(Layout.create(myWhat, myRelative, new JsonSerializer("{\"anchor\":\"rb\"}")));
            Assert.IsType<SameSizeAs>(Layout.create(myWhat, myRelative, new JsonSerializer("{\"anchor\":\"sameSizeAs\"}")));
            // Without an anchor key, the rebuilt layout places what at relative's top-left, like
            // LT with no basis.
            executesAt(Layout.create(myWhat, myRelative, new JsonSerializer("{}")), 0, 600);
        }

        [Fact]
        public void layoutErrors()
        {
            // Null objects are refused at construction, and a delegate layout cannot be saved.
            Assert.Throws<The.E>(() => new CC(null, myRelative, null));
            Assert.Throws<The.E>(() => new CC(myWhat, null, null));
            Assert.Throws<The.E>(() => new LayoutDelegate(null));
            Assert.Throws<The.E_NotSupported>(() => new LayoutDelegate(delegate { }).serialize(new JsonSerializer()));
        }
    }
}
