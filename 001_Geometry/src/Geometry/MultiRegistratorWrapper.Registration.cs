/*
 * Passes the registration steps through to the native object behind pMultiReg: pairwise
 * registration and its clusters, iterative registration, reset, identification of reference points
 * before and after registration, and the saving, export and application of the results. Results
 * either come back as the native bool or string or are written into dictionaries and lists that
 * the caller supplies. identBeforeReg and exportTransformations each have an overload without
 * group ids that passes null in their place. The get…Params methods read the current settings back
 * through out arguments.
 */
using System;
using System.Collections.Generic;

namespace Geometry
{
    public partial class MultiRegistratorWrapper
    {
        public unsafe bool startPairwiseRegistration(ref Dictionary<UInt32, double> errors)
        {
            // The errors dictionary is filled in place; the bool that says whether the
            // registration ran comes straight from the native call.
            return pMultiReg->startPairwiseRegistration(errors);
        }

        public unsafe void getPairwiseRegistrationClusters(ref Dictionary<UInt32, List<UInt32>> clusters)
        {
            // Each cluster id maps to a list of ids; the clusterId passed to
            // disableAllButThisCluster is one of these keys.
            pMultiReg->getPairwiseRegistrationClusters(clusters);
        }

        public unsafe void disableAllButThisCluster(UInt32 clusterId, ref List<UInt32> disabledRefPoints, ref List<UInt32> unusedGroups, ref List<UInt32> unusedRefPoints)
        {
            pMultiReg->disableAllButThisCluster(clusterId, disabledRefPoints, unusedGroups, unusedRefPoints);
        }

        public unsafe bool startIterativeRegistration(int maxIterations, double criterion, ref Dictionary<UInt32, double> errors)
        {
            // Both settings are passed on unchanged; IterativeRegistrationViewModel starts them at
            // 100 and 0.0001.
            return pMultiReg->startIterativeRegistration(maxIterations, criterion, errors);
        }

        public unsafe void resetRegistration()
        {
            pMultiReg->resetRegistration();
        }

        public unsafe string getRegistrationInfo()
        {
            return pMultiReg->getRegistrationInfo();
        }

        public unsafe bool isThereUnnamedRefsBeforeReg()
        {
            return pMultiReg->isThereUnnamedRefsBeforeReg();
        }

        public unsafe bool isThereUnnamedRefsAfterReg()
        {
            return pMultiReg->isThereUnnamedRefsAfterReg();
        }

        public unsafe void identBeforeReg(double threshold, double minDiff, ref Dictionary<UInt32, string> names, ref List<UInt32> unusedGroups, ref List<UInt32> unusedRefPoints)
        {
            // Passing null in place of the group list is the only difference from the overload
            // below.
            pMultiReg->identBeforeReg(null, threshold, minDiff, names, unusedGroups, unusedRefPoints);
        }

        public unsafe void identBeforeReg(List<UInt32> groupIds, double threshold, double minDiff, ref Dictionary<UInt32, string> names, ref List<UInt32> unusedGroups, ref List<UInt32> unusedRefPoints)
        {
            pMultiReg->identBeforeReg(groupIds, threshold, minDiff, names, unusedGroups, unusedRefPoints);
        }

        public unsafe void getIdentBeforeRegParams(out double threshold, out double minDiff)
        {
            // The native call assigns both out values, which satisfies C#'s rule that out
            // parameters are set before the method returns.
            pMultiReg->getIdentBeforeRegParams(out threshold, out minDiff);
        }

        public unsafe void identAfterReg(double radius, ref Dictionary<UInt32, string> names, ref List<UInt32> unusedGroups, ref List<UInt32> unusedRefPoints)
        {
            pMultiReg->identAfterReg(radius, names, unusedGroups, unusedRefPoints);
        }

        public unsafe void getIdentAfterRegParams(out double radius)
        {
            // Reads the radius that identAfterReg takes.
            pMultiReg->getIdentAfterRegParams(out radius);
        }

        public unsafe double identGetAutoRadiusSearch()
        {
            // The value is returned unchanged and can be passed to identAfterReg as its radius.
            return pMultiReg->identGetAutoRadiusSearch();
        }

        public unsafe void IdentGetDistancesDistribution(ref List<UInt32> intervals, ref List<double> limits)
        {
            // The intervals and limits lists are both filled in place by one native call.
            pMultiReg->IdentGetDistancesDistribution(intervals, limits);
        }

        public unsafe bool saveCommonRefPoints(string name)
        {
            return pMultiReg->saveCommonRefPoints(name);
        }

        public unsafe bool exportCommonRefPoints(string name, string dir)
        {
            return pMultiReg->exportCommonRefPoints(name, dir);
        }

        public unsafe void getExportTransformationSettings(ref Dictionary<UInt32, string> matrixTypes)
        {
            // The keys are the matrixTypeId values that exportTransformations accepts.
            pMultiReg->getExportTransformationSettings(matrixTypes);
        }

        public unsafe bool exportTransformations(UInt32 matrixTypeId, string dir)
        {
            // As with identBeforeReg, this overload differs only in passing null as the group
            // list.
            return pMultiReg->exportTransformations(null, matrixTypeId, dir);
        }

        public unsafe bool exportTransformations(List<UInt32> groupIds, UInt32 matrixTypeId, string dir)
        {
            return pMultiReg->exportTransformations(groupIds, matrixTypeId, dir);
        }

        public unsafe bool ApplyTransformation(UInt32 groupId, UInt32 pointCloudId)
        {
            // Applies the transformation of a single group to a single point cloud;
            // ApplyTransformations below takes no arguments.
            return pMultiReg->ApplyTransformation(groupId, pointCloudId);
        }

        public unsafe bool ApplyTransformations()
        {
            return pMultiReg->ApplyTransformations();
        }
    }
}
