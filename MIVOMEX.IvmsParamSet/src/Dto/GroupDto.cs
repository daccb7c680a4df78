using MIVOMEX.ParamSet.Model;

namespace MIVOMEX.ParamSet.Dto
{
    public static class GroupDto
    {
        /// <summary>
        /// Copies one group record into a tree node.
        /// </summary>
        public static GroupNode ConvertDto(GroupDataModel jsonModel)
        {
            return new GroupNode
            {
                Id = jsonModel.Id,
                Name = jsonModel.Name,
                ParentId = jsonModel.ParentId
            };
        }
    }
}
