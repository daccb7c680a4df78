/*
 * Regex patterns for splitting parameter text. GetParamSections needs a [header] followed by CRLF.
 * GetParams captures a name before " =" and a value up to the next comma.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class RegexConstDef
    {
        public const string GetParamSections = @"\[(.*)\]\r\n(.*)";

        //取单个参数正则
        public const string GetParams = @"([A-Za-z]*\s?\S*) =([^,]*),{0,1}";
    }
}
