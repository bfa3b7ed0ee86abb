/*
 * Reads and writes a single object graph to a file with BinaryFormatter. Load returns null when
 * the file is absent and lets deserialization errors propagate. Both methods close the stream in
 * finally, even when an error is thrown.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class IFile {

    public static object Load (string path) 
    {
		object obj = null;

		BinaryFormatter bf = new BinaryFormatter ();
		FileStream file = null;
		if (!File.Exists (path)) {
			return null;
		}
		
		try {
			file = File.Open (path, FileMode.Open, FileAccess.Read); 		
			obj = bf.Deserialize (file);
		} catch {
			throw;
		} finally {
			if (file != null) {
				file.Close ();
			}	
		}
		
		return obj;
    }

	public static void Save (string path, object obj) 
	{
		BinaryFormatter bf = new BinaryFormatter ();
		FileStream file = null;	
		try {
			if(!Directory.Exists(path))
				{
					// Makes sure the parent directory exists. FileMode.Create below then truncates
					// any existing file at path.
					Directory.CreateDirectory(Path.GetDirectoryName(path));
				}
			file = File.Open(path, FileMode.Create, FileAccess.Write); 		
			bf.Serialize (file, obj);
		} catch {
			throw;
		} finally {
			if (file != null) {
				file.Close ();
			}	
		}
	}
}
