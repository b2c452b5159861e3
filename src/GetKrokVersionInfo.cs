/*
 * At Awake, bumps the fourth part of a dotted version stored in a fixed index file. Each line is
 * trimmed, split on dots, and its last part parsed and incremented; the file is then overwritten
 * with the last result.
 */
using System.IO;
using UnityEngine;

class GetKrokVersionInfo : MonoBehaviour {

    public string Version;

    void Awake () {

        using (StreamReader sr = new StreamReader(@"k:/Krok/PATCH/builds/index"))
        {
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                // Separate string
                line = line.Trim();
                string[] teile = line.Split('.');
                print("Split 0:" + teile[0]);
                print("Split 1:" + teile[1]);
                print("Split 2:" + teile[2]);
                print("Split 3:" + teile[3]);
                int incr = int.Parse(teile[3]);
                incr++;
                Version = teile[0] + "." + teile[1] + "." + teile[2] + "." + incr;
            }
        }

        using (StreamWriter sr = new StreamWriter(@"k:/Krok/PATCH/builds/index"))
        {
            sr.WriteLine(Version);
        }
    }
}
