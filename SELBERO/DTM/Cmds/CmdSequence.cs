/*
 * An ordered, named list of commands, with a query for whether any of them declares a given
 * variable id.
 */
using System;
using System.Collections.Generic;

namespace SELBERO.DTM.Cmds
{
    public class CmdSequence
    {
        public CmdSequence(string sequenceid)
        {
            SequenceId = sequenceid;
        }

        List<BaseCmd> m_CmdList = new List<BaseCmd>();

        public string SequenceId { get; private set; }

        public List<BaseCmd> CmdList { get { return m_CmdList; } }

        public void AddCmd(BaseCmd cmd)
        {
            m_CmdList.Add(cmd);
        }

        /// <summary>
        /// Checks only each command's VarList, not the ids its GetObject collected dynamically; an
        /// empty sequence returns false.
        /// </summary>
        public bool ContainsVar(int varid)
        {
            bool bRetVal = false;
            foreach (BaseCmd basecmd in m_CmdList)
            {
                if (basecmd.VarList.Contains(varid))
                {
                    bRetVal = true;
                    break;
                }
            }
            return bRetVal;
        }
    }
}
