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
                string[] test2 = line.Split('.');
                print("Split 0:" + test2[0]);
                print("Split 1:" + test2[1]);
                print("Split 2:" + test2[2]);
                print("Split 3:" + test2[3]);
                int incr = int.Parse(test2[3]);
                incr++;
                Version = test2[0] + "." + test2[1] + "." + test2[2] + "." + incr;
            }
        }

        using (StreamWriter sr = new StreamWriter(@"k:/Krok/PATCH/builds/index"))
        {
            sr.WriteLine(Version);
        }
    }
}
