/*
 * Bit flags: FixedWidth | Large combines to 3, and None is 0.
 */
using System;
using System.Web;

namespace A4Survey.Helpers
{
  [Flags]
  public enum IconStyle
  {
    None = 0,
    FixedWidth = 1,
    Large = 2
  }
}
