/*
 * Pins a 100 by 40 button to the bottom-right of an 800 by 600 screen with offsets -10 and 10 and
 * a live link, then prints its position. It widens the screen to 1000 so the button follows, and
 * finally writes a centered layout of the two to JSON and prints that text.
 */
using System;
using ni.game.based;
using ni.serialization;
using ni.ui.alignment;

BaseObject screen = new BaseObject();
BaseObject button = new BaseObject();
AlignmentHolder screenHolder = screen.getAlignmentHolder();
AlignmentHolder buttonHolder = button.getAlignmentHolder();
screenHolder.getAbsoluteY().setValue(600);
screenHolder.getWidthCalcVar().setValue(800);
screenHolder.getHeightCalcVar().setValue(600);
buttonHolder.getWidthCalcVar().setValue(100);
buttonHolder.getHeightCalcVar().setValue(40);

Anchor.rb(buttonHolder, screenHolder, -10, 10, Anchor.BOTTOM_RIGHT, true);
Console.WriteLine($"button at {buttonHolder.getAbsoluteX().asFloat()}, {buttonHolder.getAbsoluteY().asFloat()}");

screenHolder.getWidthCalcVar().setValue(1000);
Console.WriteLine($"screen 1000 wide: button at {buttonHolder.getAbsoluteX().asFloat()}, {buttonHolder.getAbsoluteY().asFloat()}");

JsonSerializer serializer = new JsonSerializer();
new CC(button, screen, Anchor.CENTER).serialize(serializer);
Console.WriteLine($"CC layout saved: {serializer}");
