// skeleton until issue 5 lands (helper replaces this file)
public class Game_StageInit {
	public static int fldw, fldh, fldenc, fldshc, fldwpc, lakeh = -1, laken, autoscr = -1, bbg, brain;
	public static int[] fld = new int[0], fldhit = new int[0];
	public static int[,] flden = new int[0, 3], fldsh = new int[1, 4], fldwp = new int[0, 3];
	public static bool[] fldenf = new bool[0], fldshf = new bool[0];
	public void StageInit() { }
}
