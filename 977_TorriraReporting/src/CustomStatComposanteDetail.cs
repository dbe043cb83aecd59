/*
 * Holds named double values. The first value added for a key is kept and later adds for that key
 * are ignored; an unknown key reads as 0.
 */
using System;
using System.Collections.Generic;

namespace Torrira.Reporting
{
    [Serializable()]
    internal class CustomStatComposanteDetail
    {
        Dictionary<string, double> _listValues = new Dictionary<string, double>();

        public void AddDetail(string _key, double _value)
        {
            if (!this._listValues.ContainsKey(_key)) this._listValues.Add(_key, _value);
        }

        public double GetDetail(string _key)
        {
            if (this._listValues.ContainsKey(_key)) return this._listValues[_key];

            return 0;
        }
    }
}
