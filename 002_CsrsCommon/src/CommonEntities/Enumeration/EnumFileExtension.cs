namespace Csrs.Common.CommonEntities.Enumeration
{
    //File format
    //1.	Attachment file format : accept .pdf or/and .doc formats.
    //2.	Figure/photo file format : accept .jpg / . png / . jpeg formats
    public enum EnumFileExtension
    {
        /// <summary>
        /// Member names are lower case so that ToString() gives the extension text without the dot,
        /// for example "pdf".
        /// </summary>
        pdf,
        doc,
        jpg,
        png,
        jpeg
    }
}
