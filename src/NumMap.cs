/*
 * On Start, writes the world positions of points and boxes to two text files. Each line is the
 * index followed by a JSON-style object, for example 0{"x":1.000,"y":2.500,"z":0.000}, ending with
 * CRLF.
 */
using System.Globalization;
using System.IO;
using UnityEngine;

public class NumMap : MonoBehaviour
{
    public Transform[] points;
    public Transform[] boxes;

    private string pointPos = "";
    private string boxPos = "";
    void Start ()
    {
        for (int i = 0; i < points.Length; i++)
        {
            pointPos += i + OverPos(points[i].position) +"\r\n";
        }
        Save("Assets/2-5-8.txt", this.pointPos);

        for (int i = 0; i < boxes.Length; i++)
        {
            boxPos += i + OverPos(boxes[i].position) + "\r\n";
        }
        Save("Assets/2-4-7Box.txt", this.boxPos);

    }

    public void Save(string Path, string information)
    {
        // FileMode.Create overwrites any existing file, and the relative path is resolved against
        // the working directory.
        FileStream fs = new FileStream(string.Empty + Path, FileMode.Create);
        StreamWriter sw = new StreamWriter(fs);
        sw.Write(information);
        // Closing the writer flushes it and also closes the underlying FileStream.
        sw.Close();
        sw.Dispose();
    }


    public string OverPos(Vector3 pos)
    {
        // "f3" keeps three decimals, always with a point as the decimal separator.
        return "{\"x\":" + pos.x.ToString("f3", CultureInfo.InvariantCulture) + ",\"y\":" + pos.y.ToString("f3", CultureInfo.InvariantCulture) + ",\"z\":" + pos.z.ToString("f3", CultureInfo.InvariantCulture) +"}";
    }
}
