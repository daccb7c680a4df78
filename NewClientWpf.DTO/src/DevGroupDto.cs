/*
 * Builds DeviceGroupModel objects either from the binary GPSDEVGroup_S struct or from a JSON
 * token, and turns a DeviceGroupNode back into the struct. Both inbound paths treat a group whose
 * parent id equals its own id as a root by setting nParent to 0.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using NewClientWpf.Data;
using NewClientWpf.Model;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.DTO {
    public class DevGroupDto {
        public static DeviceGroupModel ConvertDto(GPSDEVGroup_S entity) {
            var devGroup = new DeviceGroupModel {
                nID = entity.nID,
                nParent = entity.nID == entity.nParent ? 0 : entity.nParent
            };
            // The name spans two arrays: szName without its last byte, followed by all of
            // szRemarks, joined before decoding. A 4-byte szName contributes its first 3 bytes.
            var stdName = new List<byte>();
            stdName.AddRange(entity.szName.Take(entity.szName.Length - 1));
            stdName.AddRange(entity.szRemarks);
            devGroup.Name = CommonHelper.GetStringFromBytes(stdName.ToArray());
            return devGroup;
        }

        public static DeviceGroupModel ConvertJsonDto(JToken entity) {
            var group = new DeviceGroupModel {
                nID = entity.GetToken<int>("$.id")
            };
            var parent = entity.GetToken<int>("$.parent_id");
            group.nParent = group.nID == parent ? 0 : parent;
            group.Name = entity.GetToken<string>("$.name");

            return group;
        }

        public static GPSDEVGroup_S ConvertOtd(DeviceGroupNode group) {
            // Only nID, nParent and szName are set, and szRemarks keeps its default. A name read
            // across both arrays is written back into szName alone, sized by its UTF-8 length.
            return new GPSDEVGroup_S {
                nID = group.Id,
                nParent = group.ParentNodeId,
                szName = Encoding.UTF8.GetBytes(group.NodeName)
            };
        }
    }
}
