/*
 * Request body that adds no fields to those inherited from RequestBaseModel.
 */
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class KeywordLibraryManagerQueryFromPlatRequest : RequestBaseModel
    {
    }
}
