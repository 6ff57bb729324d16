// Stand-in for the MLCHARGENLib overlay plug-in (the character generator) of the media engine:
// it keeps its items and their properties and saves and loads them as XML; it draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using MPLATFORMLib;

namespace MLCHARGENLib
{
    public struct tagPOINT
    {
        public int x;
        public int y;
    }

    public struct tagSIZE
    {
        public int cx;
        public int cy;
    }

    public struct CG_ITEM_PROPS
    {
        public tagPOINT ptPos;
        public tagSIZE szItem;
        public int bShowItem;
    }

    public interface IMLCharGen
    {
        void AddNewItem(string _bsFileNameOrItemDesc, double _dblPosX, double _dblPosY, int _bRelativePosAndSize, int _bShow, ref string _pbsItemID);
        void RemoveItem(string _bsItemID, int _nFadeOutMsec);
        void GetItemsCount(out int _pnCount);
        void GetItem(int _nIndex, out string _pbsItemID);
        void GetItemBaseProps(string _bsItemID, out string _pbsFileNameOrDesc, out CG_ITEM_PROPS _pItemProps);
        void SetItemBaseProps(string _bsItemID, ref CG_ITEM_PROPS _pItemInfo, int _nMsecForChange);
        void SetItemProperties(string _bsItemID, string _bsPropertyName, string _bsPropertyValue, string _bsChangeType, int _nMsecForChange);
        void ShowItem(string _bsItemID, int _bShow, int _nMsecForChange);
    }

    public interface IMLXMLPersist
    {
        void SaveToXMLFile(string _bsFileName, int _bChangedOnly);
        void LoadFromXML(string _bsFileNameOrXML, int _nParam);
    }

    public interface CoMLCharGen : IMLCharGen { }

    public class CoMLCharGenClass : CoMLCharGen, IMLXMLPersist
    {
        private class Item
        {
            public string Id, Desc;
            public CG_ITEM_PROPS Props;
            public readonly Dictionary<string, string> Properties = new Dictionary<string, string>();
        }

        private readonly List<Item> _items = new List<Item>();

        /// <summary>The object it is plugged into; relative positions are taken on its frame size.</summary>
        internal StandInObject Host { get; set; }

        private Item Find(string id)
        {
            lock (_items)
                return _items.FirstOrDefault(i => i.Id == id) ?? throw new ArgumentException("No item " + id);
        }

        /// <summary>An empty id gets a new one; a given id is kept.</summary>
        public void AddNewItem(string _bsFileNameOrItemDesc, double _dblPosX, double _dblPosY, int _bRelativePosAndSize, int _bShow, ref string _pbsItemID)
        {
            if (string.IsNullOrEmpty(_pbsItemID))
                _pbsItemID = Guid.NewGuid().ToString("N");
            var canvas = Host?.CurrentFormat ?? StandInObject.Formats[0];
            double scaleX = _bRelativePosAndSize != 0 ? canvas.nWidth : 1, scaleY = _bRelativePosAndSize != 0 ? canvas.nHeight : 1;
            var item = new Item { Id = _pbsItemID, Desc = _bsFileNameOrItemDesc };
            item.Props.ptPos.x = (int)(_dblPosX * scaleX);
            item.Props.ptPos.y = (int)(_dblPosY * scaleY);
            item.Props.bShowItem = _bShow;
            lock (_items) _items.Add(item);
        }

        /// <summary>
        /// The fade-out time is ignored and the item is removed at once, whereas the real plug-in
        /// fades the item out over that many milliseconds before removing it.
        /// </summary>
        public void RemoveItem(string _bsItemID, int _nFadeOutMsec)
        {
            var item = Find(_bsItemID);
            lock (_items) _items.Remove(item);
        }

        public void GetItemsCount(out int _pnCount)
        {
            lock (_items) _pnCount = _items.Count;
        }

        public void GetItem(int _nIndex, out string _pbsItemID)
        {
            lock (_items) _pbsItemID = _items[_nIndex].Id;
        }

        public void GetItemBaseProps(string _bsItemID, out string _pbsFileNameOrDesc, out CG_ITEM_PROPS _pItemProps)
        {
            var item = Find(_bsItemID);
            _pbsFileNameOrDesc = item.Desc;
            _pItemProps = item.Props;
        }

        /// <summary>
        /// The change time is ignored and the new props take effect at once, whereas the real
        /// plug-in moves to them over that many milliseconds. The same holds for SetItemProperties,
        /// which also ignores the change type, and for ShowItem.
        /// </summary>
        public void SetItemBaseProps(string _bsItemID, ref CG_ITEM_PROPS _pItemInfo, int _nMsecForChange) => Find(_bsItemID).Props = _pItemInfo;

        public void SetItemProperties(string _bsItemID, string _bsPropertyName, string _bsPropertyValue, string _bsChangeType, int _nMsecForChange)
            => Find(_bsItemID).Properties[_bsPropertyName] = _bsPropertyValue;

        public void ShowItem(string _bsItemID, int _bShow, int _nMsecForChange) => Find(_bsItemID).Props.bShowItem = _bShow;

        public void SaveToXMLFile(string _bsFileName, int _bChangedOnly)
        {
            XElement root;
            lock (_items)
                root = new XElement("chargen", _items.Select(i => new XElement("item",
                    new XAttribute("id", i.Id), new XAttribute("desc", i.Desc),
                    new XAttribute("x", i.Props.ptPos.x), new XAttribute("y", i.Props.ptPos.y),
                    new XAttribute("cx", i.Props.szItem.cx), new XAttribute("cy", i.Props.szItem.cy),
                    new XAttribute("show", i.Props.bShowItem),
                    i.Properties.Select(p => new XElement("property", new XAttribute("name", p.Key), new XAttribute("value", p.Value))))));
            root.Save(_bsFileName);
        }

        /// <summary>Takes a file name or the XML itself, and replaces the items with those it holds.</summary>
        public void LoadFromXML(string _bsFileNameOrXML, int _nParam)
        {
            var root = _bsFileNameOrXML.TrimStart().StartsWith("<") ? XElement.Parse(_bsFileNameOrXML) : XElement.Load(_bsFileNameOrXML);
            var items = root.Elements("item").Select(e =>
            {
                var item = new Item { Id = (string)e.Attribute("id"), Desc = (string)e.Attribute("desc") };
                item.Props.ptPos.x = (int)e.Attribute("x");
                item.Props.ptPos.y = (int)e.Attribute("y");
                item.Props.szItem.cx = (int)e.Attribute("cx");
                item.Props.szItem.cy = (int)e.Attribute("cy");
                item.Props.bShowItem = (int)e.Attribute("show");
                foreach (var property in e.Elements("property"))
                    item.Properties[(string)property.Attribute("name")] = (string)property.Attribute("value");
                return item;
            }).ToList();
            lock (_items)
            {
                _items.Clear();
                _items.AddRange(items);
            }
        }
    }
}
