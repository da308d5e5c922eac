<%@ WebService Class="GeometryServiceImpl" %>
