/*
 * At start, reads each line of a fixed index file, trims it, splits it on dots, prints the first
 * four parts and parses the fourth part as an integer.
 */
using UnityEngine;
using System.IO;

public class GetKrokVersion : MonoBehaviour {

	void Start () {

		using (StreamReader sr = new StreamReader ("k:/Krok/PATCH/builds/index")) {
			string line;
			while ((line = sr.ReadLine()) != null) {
				line = line.Trim();
				string[] version = line.Split ('.');

				print ("Split 0:"+version[0]);
				print ("Split 1:"+version[1]);
				print ("Split 2:"+version[2]);
				print ("Split 3:"+version[3]);

				int temp = int.Parse (version [3]);


			}
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
