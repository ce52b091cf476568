/*
 * Passes the group and reference point operations of the registration through to the native object
 * behind pMultiReg, one native call per method. Most methods take a list of ids and hand the
 * caller's own lists and dictionaries to the native call, which fills them with the ids it
 * affected or did not use. The wrapper builds a result itself in only three places: getRefPoints
 * copies native records into NPC.RefPoint objects, and deleteGroups and deleteRefPoints return new
 * lists. Each enable/disable pair and the set/unset pair share one native call and differ only in
 * the bool flag passed.
 */
using System;
using System.Collections.Generic;

namespace Geometry
{
    public partial class MultiRegistratorWrapper
    {
        /// <summary>
        /// The ref is never reassigned here, so the caller's own dictionary object is what the
        /// native call fills.
        /// </summary>
        public unsafe void getGroups(ref Dictionary<UInt32, string> groups)
        {
            pMultiReg->getGroups(groups);
        }

        public unsafe List<NPC.RefPoint> getRefPoints(List<UInt32> groupIds, ref List<UInt32> unusedGroups, ref List<UInt32> unusedRefPoints)
        {
            // Collected in the native record type first, then copied out so that callers only
            // handle NPC.RefPoint.
            List<reg.RefPointInfo> points = new List<reg.RefPointInfo>();
            pMultiReg->getRefPoints(groupIds, points, unusedGroups, unusedRefPoints);

            List<NPC.RefPoint> refPoints = new List<NPC.RefPoint>();
            foreach (reg.RefPointInfo point in points)
            {
                // A field-by-field copy of four values: a record with Id 7, GroupId 2 and Weight
                // 1.5 becomes a RefPoint with the same Id, GroupId, Name and Weight.
                refPoints.Add(new NPC.RefPoint { Id = point.Id, GroupId = point.GroupId, Name = point.Name, Weight = point.Weight });
            }
            return refPoints;
        }

        public unsafe void enableGroups(List<UInt32> groupIds, ref List<UInt32> disabledRefPoints, ref List<UInt32> unusedGroups, ref List<UInt32> unusedRefPoints)
        {
            // Same native call as disableGroups, with true as the flag.
            pMultiReg->enableGroups(groupIds, true, disabledRefPoints, unusedGroups, unusedRefPoints);
        }

        public unsafe void disableGroups(List<UInt32> groupIds, ref List<UInt32> disabledRefPoints, ref List<UInt32> unusedGroups, ref List<UInt32> unusedRefPoints)
        {
            // Same native call as enableGroups, with false as the flag; the three lists are filled
            // in place, exactly as for enableGroups.
            pMultiReg->enableGroups(groupIds, false, disabledRefPoints, unusedGroups, unusedRefPoints);
        }

        public unsafe void enableRefPoints(List<UInt32> refPointIds, ref List<UInt32> disabledGroups, ref List<UInt32> unusedGroups, ref List<UInt32> unusedRefPoints)
        {
            // Shares its native call with disableRefPoints; only the flag differs.
            pMultiReg->enableRefPoints(refPointIds, true, disabledGroups, unusedGroups, unusedRefPoints);
        }

        public unsafe void disableRefPoints(List<UInt32> refPointIds, ref List<UInt32> disabledGroups, ref List<UInt32> unusedGroups, ref List<UInt32> unusedRefPoints)
        {
            pMultiReg->enableRefPoints(refPointIds, false, disabledGroups, unusedGroups, unusedRefPoints);
        }

        public unsafe void setBaseGroups(List<UInt32> groupIds, ref List<UInt32> baseGroups, ref List<UInt32> baseRefPoints, ref List<UInt32> unusedGroups, ref List<UInt32> unusedRefPoints)
        {
            // Shares its native call with unsetBaseGroups, with true as the flag; baseGroups and
            // baseRefPoints are filled by that call.
            pMultiReg->setBaseGroups(groupIds, true, baseGroups, baseRefPoints, unusedGroups, unusedRefPoints);
        }

        public unsafe void unsetBaseGroups(List<UInt32> groupIds, ref List<UInt32> baseGroups, ref List<UInt32> baseRefPoints, ref List<UInt32> unusedGroups, ref List<UInt32> unusedRefPoints)
        {
            pMultiReg->setBaseGroups(groupIds, false, baseGroups, baseRefPoints, unusedGroups, unusedRefPoints);
        }

        /// <summary>
        /// One weight is applied to every listed id; the native bool is returned unchanged.
        /// </summary>
        public unsafe bool setWeightRefPoints(List<UInt32> refPointIds, double weight, ref List<UInt32> unusedGroups, ref List<UInt32> unusedRefPoints)
        {
            return pMultiReg->setWeightRefPoints(refPointIds, weight, unusedGroups, unusedRefPoints);
        }

        public unsafe bool renameGroup(UInt32 groupId, string name, ref List<UInt32> renamedRefPoints)
        {
            return pMultiReg->renameGroup(groupId, name, renamedRefPoints);
        }

        public unsafe bool renameRefPoint(UInt32 refPointId, string name, ref UInt32 renamedRefPoint, ref List<UInt32> unusedGroups, ref List<UInt32> unusedRefPoints)
        {
            // Unlike the lists, renamedRefPoint is passed on by ref, so the native call can
            // overwrite the caller's variable itself.
            return pMultiReg->renameRefPoint(refPointId, name, ref renamedRefPoint, unusedGroups, unusedRefPoints);
        }

        public unsafe List<UInt32> deleteGroups(List<UInt32> groupIds, ref List<UInt32> unusedGroups, ref List<UInt32> unusedRefPoints)
        {
            // A new list on each call, so the result holds only the ids from this deletion.
            List<UInt32> deletedRefPoints = new List<UInt32>();
            pMultiReg->deleteGroups(groupIds, deletedRefPoints, unusedGroups, unusedRefPoints);
            return deletedRefPoints;
        }

        public unsafe List<UInt32> deleteRefPoints(List<UInt32> refPointIds, ref List<UInt32> unusedGroups, ref List<UInt32> unusedRefPoints)
        {
            // The list handed to the native call here is the one named for groups, and it is what
            // this method returns.
            List<UInt32> deletedGroups = new List<UInt32>();
            pMultiReg->deleteRefPoints(refPointIds, deletedGroups, unusedGroups, unusedRefPoints);
            return deletedGroups;
        }

        public unsafe void setVisibility(List<UInt32> groupIds, bool visible)
        {
            // A single call applies the same visibility to every listed group.
            pMultiReg->setVisibility(groupIds, visible);
        }

        public unsafe void showGroup(UInt32 groupId)
        {
            pMultiReg->showGroup(groupId);
        }

        public unsafe void showRefPoint(UInt32 refPointId)
        {
            pMultiReg->showRefPoint(refPointId);
        }

        public unsafe void showAll()
        {
            pMultiReg->showAll();
        }

        public unsafe string getInfoAboutGroups(List<UInt32> groupIds)
        {
            // The text comes from the native side and is returned as is.
            return pMultiReg->getInfoAboutGroups(groupIds);
        }

        public unsafe string getInfoAboutRefPoints(List<UInt32> refPointIds)
        {
            return pMultiReg->getInfoAboutRefPoints(refPointIds);
        }

        public unsafe void getInfoSettings(ref Dictionary<UInt32, string> formats)
        {
            // Filled in place; the keys serve as the formatId values that saveInfo accepts.
            pMultiReg->getInfoSettings(formats);
        }

        public unsafe bool saveInfo(string fileName, UInt32 formatId)
        {
            return pMultiReg->saveInfo(fileName, formatId);
        }

        public unsafe void help()
        {
            pMultiReg->help();
        }
    }
}
