using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/*
 Stage loader. One file an area: src/Assets/Resources/Stages/stage_SS_A.csv (SS stage 00-16, A area 0, 1, ...),
 read through CSVReader, in the style of the menu files (stagesel_field.csv): empty lines are skipped.
 Row 0 (header):  name,w,h,bbg,brain,lakeh,laken,autoscr,startx,starty,sclarea   (name: the file's, unused)
   bbg, brain, laken  numbers of E.bbg, E.brain, E.laken
   lakeh              lake surface at y = lakeh*16 px, -1 no lake
   autoscr            -1 none, else Game_FieldScrl's auto scroll (autoscr%3: 1 right, 0 up, 2 down;
                      (autoscr+3)/6 px a frame)
   startx, starty     the cell the player starts in, standing on its bottom edge
   sclarea            the area of this stage whose first enemy (E row) drops the exit block 78
 Next h rows: the map, top row first, one chip number a cell (w numbers). The hit kind of a cell is
   chiphit[chip] below. Cells (x, y): x from the left, y counted up from the bottom row; index y*fldw + x.
 Then rows of three kinds, in any order (the order within a kind is kept):
   E,x,y,n          enemy n born at cell (x, y) when the screen reaches it (flden; the first E is flden[0])
   S,x,y,len,kind   shutter (fldsh): kinds 0, 2, 4 horizontal (cells x .. x+len-1 on row y), 1, 3, 5
                    vertical (rows y .. y-len+1 on column x). 0 closes once the player is above it, 1 right
                    of it, 2 below it, 3 left of it (Game_FieldScrl.ShutClose). 4 and 5 are the walls of a
                    boss room, listed first: open at load, closed by Game_WarpJudge.OnBoss, opened again
                    when the boss dies. The room is 25 cells wide from column fldsh[0,0]; its floor's top
                    is at y = (fldsh[0,1]-2)*16.
   W,x,y,dest       warp (fldwp): the player's centre inside cell (x, y) takes him to area dest
*/
public class Game_StageInit {

	// hit kinds (fldhit)
	public const int HOPEN = 0, HSOLID = 1, HLADDER = 2, HICE = 3, HCONVL = 4, HCONVR = 5, HPUSHL = 6, HPUSHR = 7;

	// chip number (sheet row * 32 + column) -> hit kind; chips past the end are decoration (open)
	public static readonly int[] chiphit = {
		HOPEN,		// 0 empty
		HSOLID,		// 1 ground
		HSOLID,		// 2 wall
		HLADDER,	// 3 ladder (its top cell is a floor unless climbing)
		HICE,		// 4 ice
		HSOLID,		// 5 horizontal shutter (Game_FieldScrl.ShutClose)
		HSOLID,		// 6 vertical shutter
		HCONVL,		// 7 conveyor to the left
		HCONVR,		// 8 conveyor to the right
		HOPEN,		// 9 unused
		HSOLID,		// 10 burner's wall, flame up (burner 24 reads its own cell)
		HSOLID,		// 11 burner's wall, flame right
		HSOLID,		// 12 burner's wall, flame down
		HSOLID,		// 13 burner's wall, flame left (battery 25 too)
		HPUSHL,		// 14 wind to the left
		HPUSHR,		// 15 wind to the right
		HOPEN,		// 16 door, marks a warp
	};

	public static int		fldw, fldh;
	public static int[]		fld = new int[0];
	public static int[]		fldhit = new int[0];
	public static int[,]	flden = new int[1, 3];
	public static int		fldenc;
	public static bool[]	fldenf = new bool[0];
	public static int[,]	fldsh = new int[1, 4];
	public static int		fldshc;
	public static bool[]	fldshf = new bool[0];
	public static int[,]	fldwp = new int[1, 3];
	public static int		fldwpc;
	public static int		lakeh = -1;
	public static int		laken;
	public static int		autoscr = -1;
	public static int		bbg;
	public static int		brain;
	public static int		startx, starty;

	public void StageInit() {
		Load(Game_WarpJudge.stage, Game_WarpJudge.area);

		BGParent b = GameObject.Find("BGParent_Main").GetComponent<BGParent>();
		b.ChangeScr(fldw, fldh);
		for(int y = 0; y < fldh; y++) {
			for(int x = 0; x < fldw; x++) {
				if(fld[y * fldw + x] != 0) {
					b.SetChip(x, y, fld[y * fldw + x], 1f, 1f, 1f);
				}
			}
		}
		b = GameObject.Find("BGParent_Back").GetComponent<BGParent>();
		int bh = Mathf.Max(fldh, 15) + 5;	// bigger than the screen: Game_FieldScrl shifts it by up to 13 cells
		b.ChangeScr(40, bh);
		b.FillChip(0, 0, 39, bh - 1, 32 + bbg, 1f, 1f, 1f);		// back ground chip: 32 + bbg
		b.PrioBG(-10);

		Game_MyCtrl.myx		= startx * 16 + 8;
		Game_MyCtrl.myy		= starty * 16 + 15;		// feet (collider bottom, myy - 15) on the cell's bottom edge
		Game_MyCtrl.myvx	= 0f;
		Game_MyCtrl.myvy	= 0f;
		Game_MyCtrl.myfg	= false;
		Game_MyCtrl.mylad	= 0;
		Game_MyCtrl.myice	= false;
		Game_MyCtrl.myconv	= 0;
		Game_MyCtrl.mysenp	= 0;
		Game_FieldScrl.scrx	= 0;
		Game_FieldScrl.scry	= 0;
	}

	public static int HitOf(int chip) {
		return (0 <= chip && chip < chiphit.Length) ? chiphit[chip] : HOPEN;
	}

	// Reads an area into the statics (no scene needed).
	public static void Load(int stage, int area) {
		string path = "Stages/stage_" + stage.ToString("00") + "_" + area;
		CSVReader c = new CSVReader();
		c.CSVRead(path);
		List<string[]> rows = new List<string[]>();
		foreach(string[] r in c.csvDatas) {
			if(r[0].Trim() != "") {
				rows.Add(r);
			}
		}

		string[] hd = rows[0];
		fldw	= Num(hd[1]);
		fldh	= Num(hd[2]);
		bbg		= Num(hd[3]);
		brain	= Num(hd[4]);
		lakeh	= Num(hd[5]);
		laken	= Num(hd[6]);
		autoscr	= Num(hd[7]);
		startx	= Num(hd[8]);
		starty	= Num(hd[9]);
		Game_WarpJudge.sclarea[stage] = Num(hd[10]);

		fld		= new int[fldw * fldh];
		fldhit	= new int[fldw * fldh];
		for(int y = 0; y < fldh; y++) {
			string[] r = rows[fldh - y];		// rows[1] is the top row
			for(int x = 0; x < fldw; x++) {
				fld[y * fldw + x]		= Num(r[x]);
				fldhit[y * fldw + x]	= HitOf(fld[y * fldw + x]);
			}
		}

		List<string[]> en = new List<string[]>(), sh = new List<string[]>(), wp = new List<string[]>();
		for(int i = fldh + 1; i < rows.Count; i++) {
			switch(rows[i][0].Trim()) {
			case "E": en.Add(rows[i]); break;
			case "S": sh.Add(rows[i]); break;
			case "W": wp.Add(rows[i]); break;
			default: throw new System.FormatException(path + ": unknown row " + string.Join(",", rows[i]));
			}
		}
		fldenc	= en.Count;
		flden	= Table(en, 3);
		fldenf	= new bool[fldenc];
		fldshc	= sh.Count;
		fldsh	= Table(sh, 4);
		fldshf	= new bool[fldshc];
		fldwpc	= wp.Count;
		fldwp	= Table(wp, 3);
	}

	private static int Num(string s) {
		return int.Parse(s.Trim(), CultureInfo.InvariantCulture);
	}

	// the rows' fields 1..n as a table (at least one row, so fldsh[0, ..] can always be read)
	private static int[,] Table(List<string[]> rows, int n) {
		int[,] t = new int[Mathf.Max(rows.Count, 1), n];
		for(int i = 0; i < rows.Count; i++) {
			for(int j = 0; j < n; j++) {
				t[i, j] = Num(rows[i][j + 1]);
			}
		}
		return t;
	}
}
