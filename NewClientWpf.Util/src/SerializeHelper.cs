/*
 * Writes a list to a file and reads it back with DataContractSerializer, always typed as List<T>
 * so that the two calls match.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace NewClientWpf.Util
{
    public static class SerializeHelper
    {
        /// <summary>  
        /// 序列化集合为文件  
        /// </summary>  
        /// <param name="filePath">绝对路径，如d:\list.bin</param>  
        /// <param name="serializeData">需要序列化的泛型集合数据</param>  
        public static void Serialize<T>(string filePath, IList<T> serializeData)
        {
	        // FileMode.Create overwrites any existing file. The input is copied into a List<T>
	        // because the serializer is built for exactly that type.
	        using (FileStream fs = new FileStream(filePath, FileMode.Create))
	        {
						DataContractSerializer bf = new DataContractSerializer(typeof(List<T>));
						bf.WriteObject(fs, serializeData == null ? null : new List<T>(serializeData));
					}
        }

        /// <summary>  
        /// 反序列为   
        /// </summary>  
        public static IList<T> Deserialize<T>(string filePath)
        {
	        // A missing file throws here. Shared read access lets other readers open the file at
	        // the same time.
	        using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
	        {
		        DataContractSerializer bf = new DataContractSerializer(typeof(List<T>));
		        fs.Position = 0;
		        return bf.ReadObject(fs) as IList<T>;
	        }
        }
    }
}
