// TEMPORARY skeleton, replaced by the real class.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MControls.Business;
using MControls.Data;

namespace MControls
{
    public class FormFileName : Form { public MPLATFORMLib.IMFile m_pFile; }
}
