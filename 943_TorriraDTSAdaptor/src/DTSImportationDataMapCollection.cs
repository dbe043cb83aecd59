/*
 * A typed wrapper that stores DTSImportationDataMap items in CollectionBaseCustom's List, appends
 * them in call order, and reads them back by index with a cast.
 */
using System;
using System.Collections.Generic;
using Torrira.Common.Collections;

namespace Torrira.DTS.Adaptor
{
	[Serializable]
    public class DTSImportationDataMapCollection : CollectionBaseCustom
    {
        public DTSImportationDataMapCollection() { }

        public DTSImportationDataMap this[ int _index ]
        {
            get { return (DTSImportationDataMap)this.List[_index]; }
        }


        public void Add( DTSImportationDataMap _dataMap )
        {
            this.List.Add( _dataMap );
        }
    }
}
