/*
 * Builds a new stiffener from the current stiffener data and appends it to the view model's
 * stiffener collection (SharedSlot051). Tapered profiles and a true result from
 * SingletonHolder1445 leave early. Otherwise the source is turned into bytes by m_SqlDbManager and
 * read back as a separate StiffenersModel, which gets the source's dimension values, a derived
 * name and the next sequence value. The context object holds that new model, and its methods
 * filter the collection. At the end, the first SummitToken item gets its name and input type back
 * from the last Sage entry, and that entry is read back again and passed to SharedSlot058.
 */
using Csrs.Common.Base;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using static Singletons.ServiceLocator2;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged
    {
        private void SaveAsStiffners()
        {
            // The predicate methods passed to Where below (IsDuplicate, IsInUse, MatchesName) are
            // instance methods of this context, so Owner and stif must be set before any of them
            // runs.
            SaveContext2 context = StaticHolder068.Invoke();
            context.Owner = this;
            context.stif = SingletonHolder138.Invoke();
            int count = 0;
            // The last element of Sage is the reference model; its profile type decides the
            // branch, and its name and input type are restored at the end.
            StiffenersModel stiffenersModel = (StiffenersModel)((IEnumerable<object>)Sage.Invoke(this)).Last();
            IEnumerable<StiffenersModel> objTapped = null;
            int inUse = 0;
            // Tapered stiffeners validation
            if (InstanceHolder35.Call(SingletonHolder0643.Call(stiffenersModel)) == StiffenerProfileType.TaperedBulb)
            {
                // Tapered bulb and tapered angle profiles are handled entirely by their own
                // routines, and nothing below runs for them.
                SingletonHolder0242.Invoke(this, stiffenersModel);
                return;
            }
            else if (InstanceHolder35.Call(SingletonHolder0643.Call(stiffenersModel)) == StiffenerProfileType.TaperedAngle)
            {
                // The count, objTapped and inUse values passed here are still their initial 0,
                // null and 0.
                InstanceHolder0622.Invoke(this, stiffenersModel, count, objTapped, inUse);
                return;
            }
            // A true result stops the save before anything is built or changed.
            if (SingletonHolder1445.Invoke(this))
            {
                return;
            }
            // Converting SingletonHolder041's model to bytes and back yields a separate object, so
            // the edits to context.stif below are made on that new model.
            byte[] a1 = SingletonHolder0355.Call(m_SqlDbManager, SingletonHolder041.Invoke(this));
            object oS = SharedHolder036.Call(m_SqlDbManager, a1, typeof(StiffenersModel));
            context.stif = oS as StiffenersModel;
            // The same EnumCountry.SI setting is applied to both the source and the new model
            // before values are copied between them.
            SingletonHolder094.Call(InstanceHolder1154.Call(SingletonHolder041.Invoke(this)), EnumCountry.SI);
            SingletonHolder094.Call(InstanceHolder1154.Call(context.stif), EnumCountry.SI);
            // Each of these lines reads one value from the source's member and writes it into the
            // same member of the new model.
            InstanceHolder32.Call(SingletonHolder0794.Call(context.stif), SingletonHolder0064.Call(SingletonHolder0794.Call(SingletonHolder041.Invoke(this))));
            InstanceHolder32.Call(Hazelnut.Call(context.stif), SingletonHolder0064.Call(Hazelnut.Call(SingletonHolder041.Invoke(this))));
            InstanceHolder32.Call(SingletonHolder1345.Call(context.stif), SingletonHolder0064.Call(SingletonHolder1345.Call(SingletonHolder041.Invoke(this))));
            InstanceHolder32.Call(SingletonHolder1135.Call(context.stif), SingletonHolder0064.Call(SingletonHolder1135.Call(SingletonHolder041.Invoke(this))));
            InstanceHolder32.Call(SingletonHolder0594.Call(context.stif), SingletonHolder0064.Call(SingletonHolder0594.Call(SingletonHolder041.Invoke(this))));
            InstanceHolder32.Call(SingletonHolder0742.Call(context.stif), SingletonHolder0064.Call(SingletonHolder0742.Call(SingletonHolder041.Invoke(this))));
            InstanceHolder32.Call(SharedSlot021.Call(context.stif), SingletonHolder0064.Call(SharedSlot021.Call(SingletonHolder041.Invoke(this))));
            InstanceHolder32.Call(SharedHolder043.Call(context.stif), SingletonHolder0064.Call(SharedHolder043.Call(SingletonHolder041.Invoke(this))));
            // For BulbFlangeSymm, the Hazelnut value is overwritten with the SingletonHolder0794
            // value.
            if (InstanceHolder35.Call(SingletonHolder0643.Call(SingletonHolder041.Invoke(this))) == StiffenerProfileType.BulbFlangeSymm)
                InstanceHolder32.Call(Hazelnut.Call(context.stif), SingletonHolder0064.Call(SingletonHolder0794.Call(SingletonHolder041.Invoke(this))));
            // jReal keeps everything from the first '#' on: "T100#2#3" splits into "T100", "2",
            // "3" and gives "#2#3"; a name without '#' gives "".
            string jReal = "";
            string[] j0 = SharedSlot035.Call(SingletonHolder103.Call(context.stif)).Split('#');
            for (int i = 1; i < j0.Length; i++)
            {
                jReal = jReal + "#" + j0[i].ToString();
            }
            // With V1 input, the new model simply takes the first SummitToken item's name.
            if (Inlet.Call(SingletonHolder103.Call(SummitToken.Invoke(this).First())) == EnumInputType.V1)
            {
                BirchToken.Call(SingletonHolder103.Call(context.stif), SharedSlot035.Call(SingletonHolder103.Call(SummitToken.Invoke(this).First())));
            }
            else if (InstanceHolder35.Call(SingletonHolder0643.Call(stiffenersModel)) != InstanceHolder35.Call(SingletonHolder0643.Call(SingletonHolder041.Invoke(this))) ||
                SingletonHolder0064.Call(Hazelnut.Call(stiffenersModel)) != SingletonHolder0064.Call(Hazelnut.Call(SingletonHolder041.Invoke(this))) ||
                SingletonHolder0064.Call(SingletonHolder1135.Call(stiffenersModel)) != SingletonHolder0064.Call(SingletonHolder1135.Call(SingletonHolder041.Invoke(this))) ||
                SingletonHolder0064.Call(SingletonHolder0794.Call(stiffenersModel)) != SingletonHolder0064.Call(SingletonHolder0794.Call(SingletonHolder041.Invoke(this))) ||
                SingletonHolder0064.Call(SingletonHolder1345.Call(stiffenersModel)) != SingletonHolder0064.Call(SingletonHolder1345.Call(SingletonHolder041.Invoke(this))) ||
                SingletonHolder0064.Call(SingletonHolder0742.Call(stiffenersModel)) != SingletonHolder0064.Call(SingletonHolder0742.Call(SingletonHolder041.Invoke(this))) ||
                SingletonHolder0064.Call(SharedSlot021.Call(stiffenersModel)) != SingletonHolder0064.Call(SharedSlot021.Call(SingletonHolder041.Invoke(this))) ||
                SingletonHolder0064.Call(SharedHolder043.Call(stiffenersModel)) != SingletonHolder0064.Call(SharedHolder043.Call(SingletonHolder041.Invoke(this))) ||
                SingletonHolder0064.Call(SingletonHolder0594.Call(stiffenersModel)) != SingletonHolder0064.Call(SingletonHolder0594.Call(SingletonHolder041.Invoke(this))))
            {
                // When the profile type or any of the compared values differ, SingletonHolder041's
                // name is rebuilt with the jReal suffix and checked for duplicates in the
                // collection before anything is added.
                BirchToken.Call(SingletonHolder103.Call(SingletonHolder041.Invoke(this)), SingletonHolder1363.Invoke(this, InstanceHolder35.Call(SingletonHolder0643.Call(stiffenersModel)), jReal));
                if (SharedSlot051.Invoke(this).Where(context.IsDuplicate).Count() > 0)
                {
                    SingletonHolder067.Invoke(this, "DuplicateStiffener");
                    return;
                }
                // The new model gets the same generated name but with no suffix.
                BirchToken.Call(SingletonHolder103.Call(context.stif), SingletonHolder1363.Invoke(this, InstanceHolder35.Call(SingletonHolder0643.Call(stiffenersModel)), null));
            }
            if (Inlet.Call(SingletonHolder103.Call(SummitToken.Invoke(this).First())) == EnumInputType.V1 &&
                SharedSlot035.Call(SingletonHolder103.Call(SummitToken.Invoke(this).First())) != SharedSlot035.Call(SingletonHolder103.Call(stiffenersModel)))
            {
                // The new model is marked V1 only when the SummitToken name differs from the
                // reference model's name.
                SharedHolder0022.Call(SingletonHolder103.Call(context.stif), EnumInputType.V1);
            }
            if (Inlet.Call(SingletonHolder103.Call(SummitToken.Invoke(this).First())) == EnumInputType.V1)
            {
                // With V1 input, objTapped holds the collection entries whose names match a
                // SummitToken name; otherwise inUse counts the entries that IsInUse accepts.
                objTapped = SharedSlot051.Invoke(this).Join(SummitToken.Invoke(this),
                    tmp => SharedSlot035.Call(SingletonHolder103.Call(tmp)),
                    tmp1 => SharedSlot035.Call(SingletonHolder103.Call(tmp1)),
                    (tmp, tmp1) => tmp).ToList();
            }
            else
            {
                inUse = SharedSlot051.Invoke(this).Where(context.IsInUse).Count();
            }
            if (!SharedSlot035.Call(SingletonHolder103.Call(SummitToken.Invoke(this).First())).Contains("#"))
            {
                count = SharedSlot051.Invoke(this).Where(context.MatchesName).Count();
            }
            else
            {
                // For names with '#', the filter also compares the number of '#' characters in the
                // new model's name, e.g. 2 for "A#1#2".
                FilterContext filterContext = SingletonHolder0764.Invoke();
                filterContext.Parent = context;
                filterContext._count = SharedSlot035.Call(SingletonHolder103.Call(filterContext.Parent.stif)).Count(c => c == '#');
                count = SharedSlot051.Invoke(this).Where(filterContext.MatchesNameAndCount).Count();
            }
            if (objTapped != null && objTapped.Count() > 0 || inUse > 0)
            {
                // If the name is taken, a running number is appended: name "T100" with count 2
                // becomes "T100#3".
                BirchToken.Call(SingletonHolder103.Call(context.stif), SharedSlot035.Call(SingletonHolder103.Call(context.stif)) + "#" + (count + 1).ToString());
            }
            SingletonHolder135.Call(SingletonHolder0983.Call(context.stif), ResourceType.DefaultResource);
            if (SharedSlot051.Invoke(this).Count != 0)
            {
                // The new sequence value is one above the largest in the collection: existing
                // values 3 and 7 give 8, and an empty collection gives 1.
                SingletonHolder1085.Call(InstanceHolder1384.Call(context.stif), SharedSlot051.Invoke(this).Max(p => SingletonHolder1053.Call(InstanceHolder1384.Call(p))) + 1);
            }
            else
            {
                SingletonHolder1085.Call(InstanceHolder1384.Call(context.stif), 1);
            }
            SingletonHolder1353.Call(context.stif, false);
            SharedSlot051.Invoke(this).Add(context.stif);
            // These two lines undo the earlier changes to the first SummitToken item, taking its
            // name and input type from the reference model.
            BirchToken.Call(SingletonHolder103.Call(SummitToken.Invoke(this).First()), SharedSlot035.Call(SingletonHolder103.Call(stiffenersModel)));
            SharedHolder0022.Call(SingletonHolder103.Call(SummitToken.Invoke(this).First()), Inlet.Call(SingletonHolder103.Call(stiffenersModel)));

            byte[] a = SingletonHolder0355.Call(m_SqlDbManager, stiffenersModel);
            // The reference model is read back between the true and false calls to
            // SingletonHolder0792, so that setting covers only this one read.
            SingletonHolder0792.Invoke(true);
            StiffenersModel iiS = SharedHolder036.Call(m_SqlDbManager, a, typeof(StiffenersModel)) as StiffenersModel;
            SingletonHolder0792.Invoke(false);
            SharedSlot058.Invoke(this, iiS);
            // The two closing calls run only after the collection and SummitToken are updated.
            SharedSlot098.Invoke();
            SingletonHolder1253.Invoke();
        }
    }
}
