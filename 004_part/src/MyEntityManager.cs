/*
 * Loads a JSON index mapping directory names to class id lists and builds the reverse
 * id-to-directory map, so lookups work both ways; the lazily created singleton runs Init from its
 * constructor.
 */
using System.Collections.Generic;
using Common;

public class MyEntityManager{
    public static MyEntityManager Instance{
        get{
            if(_Instance == null){
                _Instance = new MyEntityManager();
            }
            return _Instance;
        }
    }
    private static MyEntityManager _Instance;
    

    private static string myPath = "Config/EC/index.txt";
    public void Init(){
        var text = ResourceUtils.LoadText(CsvUtils.WrapCsvPath(myPath));
        myDirIdDict = JsonUtils.FromJson<Dictionary<string, List<int>>>(text);

        // Clearing first lets Init be rerun; Add throws if one id is listed under two directories.
        myIdDirDict.Clear();
        foreach(var pair in myDirIdDict){
            foreach(var pair2 in pair.Value){
                myIdDirDict.Add(pair2, pair.Key);
            }
        }
    }

    private Dictionary<int, string> myIdDirDict = new Dictionary<int, string>();
    private Dictionary<string, List<int>> myDirIdDict = new Dictionary<string, List<int>>();

    private MyEntityManager(){
        Init();
    }

    public string GetDir(int classId)
    {
        // Unknown ids leave dir null, so null is returned.
        myIdDirDict.TryGetValue(classId, out var dir);
        return dir;
    }
    public List<int> GetIdsByDir(string dir)
    {
        // Unknown directories return a null list, not an empty one.
        myDirIdDict.TryGetValue(dir, out var idxList);
        return idxList;
    }

}
