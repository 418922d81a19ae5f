// Editor numbers of the stage data, read as (int)E.bbg.train etc. (Unity's lower-case names kept)
public class E {
	// back ground of an area (BGParent_Back; Game_FieldScrl scrolls each kind its own way)
	public enum bbg { donjon, forest, greenhouse, door, stone, cave, rock, machine, abyss, ruins, lake, train, space, cmachine }
	// weather drawn by Game_FieldScrl.RainA
	public enum brain { sun, rain, snow }
	// lake kind: lake1 is water to swim in, lake2 (== 1) kills on touch (Game_MyCtrl)
	public enum laken { lake1, lake2 }
}
