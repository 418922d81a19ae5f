/*
 * Loads a text resource and splits each non-empty line at every comma into csvDatas, clearing
 * earlier rows. A missing resource throws at csvFile.text.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class CSVReader {
	public List<string[]> csvDatas = new List<string[]>();

	public void CSVRead(string path) {
		TextAsset csvFile = Resources.Load(path) as TextAsset;
		StringReader reader = new StringReader(csvFile.text);
		csvDatas.Clear();
		while(reader.Peek() > -1){
			string line = reader.ReadLine();
			if(line != ""){
				csvDatas.Add(line.Split(','));
			}
		}
	}
}
