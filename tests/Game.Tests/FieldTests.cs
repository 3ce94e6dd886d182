/*
 * Drives the food field of a fresh GameScene through the Play harness. Each test pops or places
 * foods, moves game time forward with Wait, then checks the field's food lists, the shared DataMng
 * state and named UI objects. The flows covered are: the blender filling and popping a food, equal
 * foods merging, unequal foods being refused, a food drifting out of the blender's corner, the
 * field's cap, and a map's last merge opening the next stage.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FieldTests : Play
    {
        [Fact]
        public void FourTapsFillTheBlenderAndTheFifthPopsAFoodOfTheMap()
        {
            StartGame();
            // Four taps leave the flavor gauge exactly full and pop nothing. The fifth tap, on a
            // full gauge, empties it to 0 and pops one food. The count label "1/12" shows the cap
            // of 12 that the full-field test reaches.
            for (int i = 0; i < 4; i++) Click("Mixer");
            Assert.Equal(1f, Data.BlenderObj.Flavor.fillAmount);
            Assert.Empty(Foods());
            Click("Mixer");
            Assert.Equal(0f, Data.BlenderObj.Flavor.fillAmount);
            Assert.Single(Foods());
            // On the first map a blender pop is only ID 1 or ID 2.
            Assert.InRange(Foods()[0].Data.ID, 1, 2);
            Assert.Equal("1/12", TextOf("FoodCount"));
        }

        [Fact]
        public void AFoodDroppedOnAnEqualOneMergesIntoTheNextAndANewFoodOpensItsPopup()
        {
            StartGame();
            var a = PopFood(1);
            var b = PopFood(1);
            Wait(1.2f);
            // The drag starts at a's current position and drops on b's, so the drop lands on an
            // equal food.
            DragFood(a, b.transform.position);
            Wait(0.2f);
            // Two ID 1 foods leave a single ID 2 food. FindFoodNumber becomes 2 because food 2 has
            // not been found before, so its popup opens showing its name.
            Assert.Equal(new[] { 2 }, Foods().Select(f => f.Data.ID));
            Assert.True(Shown("PopUp"));
            Assert.Equal("Dough", TextOf("PopUpName"));
            Assert.Equal(2, Data.FindFoodNumber);
            Click("PopUpClose");

            // A second merge into the already found ID 2 gives another ID 2 food, but no popup,
            // because the popup only opens for a first find.
            var c = PopFood(1);
            var d = PopFood(1);
            Wait(1.2f);
            DragFood(c, d.transform.position);
            Wait(0.2f);
            Assert.Equal(new[] { 2, 2 }, Foods().Select(f => f.Data.ID));
            Assert.False(Shown("PopUp"));
        }

        [Fact]
        public void DifferentFoodsDoNotMergeAndAFoodDroppedOffTheFieldGoesBack()
        {
            StartGame();
            var a = PopFood(1);
            var b = PopFood(2);
            Wait(1.2f);
            DragFood(a, b.transform.position);
            Wait(0.5f);
            // Both foods are still on the field 0.5 seconds after the drop, so unequal IDs do not
            // merge.
            Assert.Equal(2, Foods().Count);

            var before = a.transform.position;
            // A drop at y = 4.5 is off the field. After 1.2 seconds the food is back within 0.5 of
            // where the drag began.
            DragFood(a, new Vector3(0, 4.5f, 0));
            Wait(1.2f);
            Assert.True((a.transform.position - before).magnitude < 0.5f);
        }

        [Fact]
        public void AFoodWithNoRoomToWanderUnderTheBlenderJumpsOutOfIt()
        {
            StartGame();
            var a = PopFood(1);
            Wait(1.2f);
            // Places the food at (0.15, -2.7), under the blender, and keeps its own Z_Fighting
            // depth. Within 2.3 seconds it must rise above y = -2.25. After a further 0.7 seconds
            // it must hold still through the next 0.5.
            a.transform.position = new Vector3(0.15f, -2.7f, a.Z_Fighting);
            Wait(2.3f);
            Assert.True(a.transform.position.y > -2.25f, "no jump out of the blender's corner");
            Wait(0.7f);
            var landed = a.transform.position;
            Wait(0.5f);
            Assert.Equal(landed, a.transform.position);
        }

        [Fact]
        public void AFullFieldRefusesTheMixerWithItsToast()
        {
            StartGame();
            // Twelve pops reach the cap. The gauge is forced full, so the next tap would pop a
            // food if the field had room.
            for (int i = 0; i < 12; i++) PopFood(1);
            Data.BlenderObj.Flavor.fillAmount = 1;
            Click("Mixer");
            Assert.Equal(12, Foods().Count);
            Assert.True(Shown("FoodOverText"));
            Assert.Equal("12/12", TextOf("FoodCount"));
            // Two seconds later the toast is hidden and EventMng's IsText flag is cleared again.
            Wait(2);
            Assert.False(Shown("FoodOverText"));
            Assert.False(EventMng.Instance.IsText);
        }

        [Fact]
        public void MergingTheMapsLastFoodOpensTheNextStageWhoseBlenderIsTakenByATap()
        {
            StartGame();
            // Merging two ID 9 foods is the first map's last merge. It unlocks FindFrom[1], shows
            // the ending, logs the open event and sets the next customer to Sad. It also empties
            // this field and puts the merged ID 10 food on map index 1's list.
            var a = PopFood(9);
            var b = PopFood(9);
            Wait(1.2f);
            DragFood(a, b.transform.position);
            Wait(0.2f);
            Assert.True(Data.FindFrom[1]);
            Assert.True(Shown("Ending"));
            Assert.Contains("PLACE1_OPEN", Firebase.Analytics.FirebaseAnalytics.LoggedEvents);
            Assert.Equal(eCustomerState.Sad, Data.CustomerState[1]);
            Assert.Empty(Foods());
            Assert.Equal(new[] { 10 }, Foods(1).Select(f => f.Data.ID));
            Wait(3);
            // The ending is closed by the popup's close button followed by a tap on the ending.
            // Three seconds later the Hand pointer is showing.
            Click("PopUpClose");
            Click("Ending");
            Wait(3);
            Assert.True(Shown("Hand"));

            // Switching to the second map swaps the background sprite, and the blender shows as a
            // point sprite while it is unowned.
            Click("From2");
            Assert.Equal(eMap.Map02, Data.CurrentMap);
            Assert.Equal("BackGround2", Find("BackGround").GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal("BlenderPoint2", Data.BlenderData[1].Blender_Image.sprite.name);
            // The first Mixer tap on an unowned blender takes it and swaps in its sprite. The next
            // five taps pop one food, which joins the carried ID 10 food, so there are 2 foods
            // with IDs of 10 or 11.
            Click("Mixer");
            Assert.True(Data.BlenderHave[1]);
            Assert.Equal("Blender2", Data.BlenderData[1].Blender_Image.sprite.name);
            for (int i = 0; i < 5; i++) Click("Mixer");
            Assert.Equal(2, Foods().Count);
            Assert.All(Foods(), f => Assert.InRange(f.Data.ID, 10, 11));
        }
    }
}
