using System.Runtime.Serialization;

namespace MIVOMEX.DevUpgrade.Model
{
    /// <summary>
    /// One group of the device tree payload; a ParentId naming no group puts it under the root.
    /// </summary>
    [DataContract]
    public class GroupDataModel
    {
        [DataMember(Name = "id")] public int Id { get; set; }
        [DataMember(Name = "name")] public string Name { get; set; }
        [DataMember(Name = "parentId")] public int ParentId { get; set; }
    }
}
