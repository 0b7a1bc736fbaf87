/*
 * Declares the image choices Image1 to Image5 plus Blank, and the opening configurations.
 */
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    public enum ImageTypeEnum
    {
        Image1, Image2, Image3,
        Image4, Image5, Blank
    }
    public enum OpeningConfiguration
    {
        Type1,
        Type2,
        Default,
        // Members the data-model entities use.
        None
    }
}
